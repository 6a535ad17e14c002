/*
 * Menu handlers for arithmetic operations and for linear and non-linear filters, applied to BMP
 * images and to SGI stacks. Each handler turns the clicked item into a submenu index with
 * MensageiroMenuItemWF. The matching branch stores dialog captions, progress texts, parameter
 * labels and default values in form fields. It then passes a packing call and an operation method
 * to an open-process-save helper. The packing calls take no arguments, and all branches of the
 * three handlers share these fields, so each branch assigns the ones it uses right before its
 * call.
 */
using System;
using System.Windows.Media.Media3D;       // Class Point3D
using System.Drawing;                     // Class Bitmap
using System.Windows.Forms;               // Class MessageBox
using QualaLor;

namespace DIP
{
    public partial class Form1 : CForm
    {
        // Tratamento do MenuItem--------------------------------------------
        private void MenuItemOperacoesAritmeticas_Click(Object sender, EventArgs e)
        {
            // Indices 0 to 11 each select one operation. Any other value fails every test, so the
            // click has no effect.
            Int32 intSubmenu = MensageiroMenuItemWF(sender);
            // Indices 0, 1 and 9 open two BMPs. The second caption asks for the same dimensions
            // because the operations combine the images pixel by pixel.
            if (intSubmenu == 0) // Subtração de imagens BMP
            {
                // The two strings are the captions of the first and second open dialogs, in that
                // order.
                szs3_Dlg2Abrir0          = new CSzs3D("Abrir a PRIMEIRA imagem...", "Abrir a SEGUNDA imagem com mesmas dimensões...");
                // The progress texts are the activity line, the form caption (Text) in second
                // place, and the closing question that asks whether to save.
                szs3_JanExecucaoPadraoFim  = new CSzs3D("Subtraindo, pixel a pixel, a 2ª imagem da 1ª...", Text, "A imagem resultante da subtração pixel a pixel foi criada.\nDeseja salvá-la?");
                // The texts and the operation go to the helper, the operation as a method group,
                // so the helper decides when CBitmap.Subtracao runs and on which bitmaps.
                AbreDoisBMPsCriaProcessaESalvaBMP(
                  Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim(),
                  CBitmap.Subtracao
                );
            }

            else if (intSubmenu == 1) //subtração e equalização em imagens BMP
            {
                // The open dialogs are the same as for index 0; only the progress texts and the
                // added operation differ.
                szs3_Dlg2Abrir0          = new CSzs3D("Abrir a PRIMEIRA imagem...", "Abrir a SEGUNDA imagem com mesmas dimensões...");
                szs3_JanExecucaoPadraoFim  = new CSzs3D("Subtraindo e equalizando duas imagens...", Text, "A imagem resultante das duas operações foi criada.\nDeseja salvá-la?");
                // Two operations are passed, subtraction first and histogram equalization second,
                // which matches the caption saying the images are subtracted and equalized.
                AbreDoisBMPsCriaProcessaESalvaBMP(
                  Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim(),
                  CBitmap.Subtracao, CBitmap.EqualizacaoHistograma
                );
            }

            else if (intSubmenu == 2) // Subtração de imagens SGI
            {
                // Indices 2 and 5 both run the saturating subtraction on two SGI stacks and differ
                // only in their dialog and message texts.
                szs3_Dlg2Abrir0 = new CSzs3D("Abrir a PRIMEIRA pilha SGI...", "Abrir a SEGUNDA pilha SGI...");
                // strMensagemFecharSGI is the shared end message for the SGI branches that do not
                // write their own.
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI resultante da subtração dos ids das pilhas de entrada...", Text, strMensagemFecharSGI);

                // passando o que é necessário para a void correta. Selecionando SUBTRAÇÃO com o !!EnumTipoOperacaoMatemática!!
                AbreCriaDoisSGIsProcessaESalvaSGI(EnumOperacoesMatematicas.SubtracaoSaturacao, // comandando a subtração de pilhas de imagens SGIs
                                                  Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim()
                                                  );
            }

            else if (intSubmenu == 3) // Imagem axial média
            {
              // Index 3 needs a single open-dialog caption, so it uses strDlgLeg instead of the
              // two-caption pair.
              strDlgLeg = "Abrir uma pilhar SGI para obter a imagem axial média...";
              szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem axial média de uma pilha SGI...", Text, "A imagem axial média foi obtida.\nDeseja salvá-la?");
              // C# evaluates arguments left to right, so AbreECriaSGI opens the stack while the
              // argument list is built, before ProcessaESalvaBMP starts. ImagemAxialMedia is then
              // bound as a delegate on that opened stack, and the result goes out as a BMP.
              ProcessaESalvaBMP( szs3_JanExecucaoPadraoFim, AbreECriaSGI( strDlgLeg ).ImagemAxialMedia );
            }

            else if (intSubmenu == 4) // Criar pilha SGI contendo apenas ruídos
            {
                // Index 4 mixes formats: the first dialog opens an SGI stack of noisy images and
                // the second opens a mean image.
                szs3_Dlg2Abrir0 = new CSzs3D("Abrir o arquivo SGI com a pilha de imagens ruidosas...", "Abrir o arquivo da imagem média...");
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI de ruídos...", Text, "A pilha SGI de ruídos foi criada.\nDeseja salvá-la?");
                // CFantomaSGI.Subtracao is handed to the helper with the texts. By the captions,
                // the result is a stack of noise, the kind of input index 5 asks for as its second
                // file.
                AbreCriaSGIBMPProcessaESalvaSGI(Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim(), CFantomaSGI.Subtracao);
            }
                       
            
            else if (intSubmenu == 5) // Cria pilha 3D sem ruídos, usando pilha 3D com ruídos
            {
                // The noisy stack comes first and the noise stack second; the order matters
                // because subtraction is not symmetric.
                szs3_Dlg2Abrir0 = new CSzs3D("Abrir o PRIMEIRO arquivo SGI com a pilha de imagens ruidosas...", "Abrir o SEGUNDO arquivo SGI com a pilha de ruídos...");
                szs3_JanExecucaoPadraoFim = new CSzs3D("Realizando a operação de diferença entre as pilhas SGI...", Text, "A pilha SGI sem ruídos foi criada.\nDeseja salvá-la?");

                // passando o que é necessário para a void correta. Selecionando SUBTRAÇÃO com o !!EnumTipoOperacaoMatemática!!
                AbreCriaDoisSGIsProcessaESalvaSGI(EnumOperacoesMatematicas.SubtracaoSaturacao, // comandando a subtração de pilhas de imagens SGIs
                                                  Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim()
                                                 );
            }
           

            else if (intSubmenu == 6) //soma com várias imagens em BMP
            {
              // Index 6 uses a four-string object in the static CForm field: the open caption,
              // which asks for several images, the activity text, the form caption and
              // strMensagemSaidaBMP.
              CForm.szs4_DlgLegJanExecucaoPadraoFim = new CSzs4D("Selecione as imagens para adição das intensidades dos seus pixels...", "Adicionando, pixel a pixel, as imagens selecionadas...", this.Text, strMensagemSaidaBMP);
              // That object is passed as it is, with no packing call, together with
              // CBitmap.AdicaoIntensidades.
              AbreBMPsCriaProcessaESalvaBMP(
                CForm.szs4_DlgLegJanExecucaoPadraoFim,
                CBitmap.AdicaoIntensidades
              );
            }
            else if (intSubmenu == 7) //soma das imagens em SGI com interpolação
            {
              // Indices 7 and 8 both add two SGI stacks. Apart from the caption, the only
              // difference is the enum value: SomaInterpolacao here, SomaSaturacao in index 8.
              szs3_Dlg2Abrir0 = new CSzs3D("Abrir a PRIMEIRA pilha SGI...", "Abrir a SEGUNDA pilha SGI...");
              szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI: SOMA dos ids das pilhas de entrada + INTERPOLAÇÃO...", Text, strMensagemFecharSGI);
              AbreCriaDoisSGIsProcessaESalvaSGI(
                EnumOperacoesMatematicas.SomaInterpolacao,
                Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim()
              );
            }
            else if (intSubmenu == 8) //soma das imagens em SGI com saturação
            {
              szs3_Dlg2Abrir0 = new CSzs3D("Abrir a PRIMEIRA pilha SGI...", "Abrir a SEGUNDA pilha SGI...");
              szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI: SOMA dos ids das pilhas de entrada + SATURAÇÃO...", Text, strMensagemFecharSGI);
              AbreCriaDoisSGIsProcessaESalvaSGI(
                EnumOperacoesMatematicas.SomaSaturacao,
                Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim()
              );
            }

            else if (intSubmenu == 9) // Multiplicação de imagens
            {
                // Index 9 uses AbreCriaDoisBMPsProcessaESalvaBMP, not the helper used by indices 0
                // and 1, and passes CMatematica.Multiplicacao as the operation.
                szs3_Dlg2Abrir0 = new CSzs3D("Abrir a PRIMEIRA imagem...", "Abrir a SEGUNDA imagem com mesmas dimensões...");
                szs3_JanExecucaoPadraoFim = new CSzs3D("Multiplicando, pixel a pixel, a 1ª imagem pela 2ª...", Text, strMensagemSaidaBMP);
                AbreCriaDoisBMPsProcessaESalvaBMP(
                  Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim(),
                  CMatematica.Multiplicacao
                );
            }

            else if (intSubmenu == 10) // Multiplcação de imagens SGI
            {
                // Index 10 multiplies two SGI stacks voxel by voxel with MultiplicacaoInterpolacao
                // and writes its own save question instead of using strMensagemFecharSGI.
                szs3_Dlg2Abrir0 = new CSzs3D("Abrir a PRIMEIRA pilha SGI...", "Abrir a SEGUNDA pilha SGI...");
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI resultante da multiplicação dos ids das pilhas de entrada...", Text, "A pilha SGI resultante de multiplicação voxel a voxel foi criada.\nDeseja salvá-la?");
                AbreCriaDoisSGIsProcessaESalvaSGI(EnumOperacoesMatematicas.MultiplicacaoInterpolacao, Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim());
            }
            else if (intSubmenu == 11)  // Formas
                FormasWF_RENVOTRA(EnumMinhasJanelasWF.OPERACOES_ARITMETICAS);  
         
        } // fim Sub MenuItemOperacoesAritmeticas_Click(...
        // Tratamento do MenuItem--------------------------------------------
        private void MenuItemFiltrosLineares_Click(Object sender, EventArgs e)
        {
            // Every call in this handler runs inside this try, the dialogs and filtering helpers
            // included. An exception that reaches it ends the click with its message in a
            // MessageBox and is not rethrown.
            try
            {
                // Indices 0, 2, 4 and 5 open a parameter window through FormasWF_RENVOTRA, while 1
                // and 3 filter an SGI stack directly.
                Int32 intSubmenu = MensageiroMenuItemWF(sender);
                // The dictionary's indexer returns a text for each EnumMedidasTendenciaCentral
                // value, and that text is used as a legend below.
                EnumDescripionDictionary<EnumMedidasTendenciaCentral> dctd = new EnumDescripionDictionary<EnumMedidasTendenciaCentral>();
        
                // These three indices differ only in the central-tendency measure handed to the
                // FILTROS_LINEARES_MEDIAS window.
                if (intSubmenu == 0 || intSubmenu == 2 || intSubmenu == 4)
                {
                    // 0 selects MediaAritmetica, 2 selects MediaGeometrica, any other index here (only 4)
                    // selects MediaHarmonica.
                    EnumMedidasTendenciaCentral emtc = intSubmenu == 0 ? EnumMedidasTendenciaCentral.MediaAritmetica :
                                                      (intSubmenu == 2 ? EnumMedidasTendenciaCentral.MediaGeometrica :
                                                                         EnumMedidasTendenciaCentral.MediaHarmonica);
          
                    // This call passes only the window kind and the measure, with no label/value
                    // triple, unlike index 5.
                    FormasWF_RENVOTRA(EnumMinhasJanelasWF.FILTROS_LINEARES_MEDIAS, emtc);
                }
                else if (intSubmenu == 1 || intSubmenu == 3)
                {
                    // For 1 and 3 the same choice is made twice, once for emtd and once as the
                    // dictionary key. Index 1 gives MediaAritmetica and index 3 gives
                    // MediaGeometrica, so for index 3 the legend is the dictionary text of
                    // MediaGeometrica followed by " 3D".
                    EnumMedidasTendenciaCentral emtd = intSubmenu == 1 ? EnumMedidasTendenciaCentral.MediaAritmetica : EnumMedidasTendenciaCentral.MediaGeometrica;
                    String legenda_aritmetica_ou_central = dctd[intSubmenu == 1 ? EnumMedidasTendenciaCentral.MediaAritmetica : EnumMedidasTendenciaCentral.MediaGeometrica] + " 3D";

                    strDlgLeg = "Abrir pilha SGI para fitragem com médias...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI de imagens filtradas com médias...", Text, strMensagemFecharSGI);
                    // The legend heads the parameter dialog and is reused as the legend of the
                    // repetition field below.
                    szs3_FclfLeg00 = new CSzs3D(legenda_aritmetica_ou_central);
                    // The three window sizes, columns, rows and slices, each default to 3, giving
                    // a 3×3×3 neighbourhood.
                    szs3_FclfLabels = new CSzs3D("Colunas:", "Linhas:", "Fatias:");
                    szs3_FclfValores = new CSzs3D("3", "3", "3");
                    // The extra field holds the number of filtering passes, which defaults to 2.
                    szs3_FclfLegLabelValor = new CSzs3D(legenda_aritmetica_ou_central, "Nº de Filtragens:", "2");

                    // emtd goes first, then the texts packed from five fields, then Media_2Fclf
                    // bound on the stack AbreECriaSGI opens. Arguments are evaluated left to
                    // right, so that open happens after the packing call.
                    ProcessaESalvaSGI(
                      emtd, // filtro linear aritimético ou central
                      Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor(),
                      AbreECriaSGI(strDlgLeg).Media_2Fclf
                    );
                }

                else if (intSubmenu == 5)  // Formas
                {
                    // Index 5 uses the contra-harmonic mean, whose parameter is an order value
                    // rather than window sizes.
                    EnumMedidasTendenciaCentral emtd = EnumMedidasTendenciaCentral.MediaContraHarmonica;

                    // The triple holds the dictionary legend, the label "Ordem do Filtro:" and the
                    // default order "-1,5", written with a comma as the decimal separator, as the
                    // user sees it.
                    szs3_FclfLegLabelValor = new CSzs3D(dctd[emtd], "Ordem do Filtro:", "-1,5");
                    // Unlike indices 0, 2 and 4, this call also passes the label/value triple just
                    // built.
                    FormasWF_RENVOTRA(EnumMinhasJanelasWF.FILTROS_LINEARES_MEDIAS, EnumMedidasTendenciaCentral.MediaContraHarmonica, szs3_FclfLegLabelValor);
                }

            } // fim try(...
            catch (Exception excp)
            {
                // Only the message text is shown; the exception type and stack trace are not.
                MessageBox.Show(excp.Message);
            }
        } // Sub MenuItemFiltrosLineares_Click(...

        /// <summary>
        /// 2D image filters sit at indices 0, 2, 4, 5, 8, 9, 10, 11, 13, 15 and 100, and SGI stack
        /// filters at 1, 3, 6, 7, 12 and 14. Other indices do nothing, and unlike the linear
        /// handler this one has no try/catch.
        /// </summary>
        private void MenuItemFiltrosNaoLineares_Click(Object sender, EventArgs e) {
            Int32 intSubmenu = MensageiroMenuItemWF(sender); // segundo nível do menu <==> mneumônico do submenu

            // "Filtragem com " plus the form caption is the second progress text and the dialog
            // legend for indices 0, 2, 4 and 5; the later branches pass Text directly.
            String strFiltroMedianaIdentificador = "Filtragem com " + Text;

            if (intSubmenu == 0) // mediana 2D em imagem
            {
                strDlgLeg = "Abrir a imagem para filtragem com mediana...";
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem mediana...", strFiltroMedianaIdentificador, "A imagem mediana foi criada.\nDeseja salvá-la?");
                szs3_FclfLeg00 = new CSzs3D(strFiltroMedianaIdentificador);
                // The three fields are window width, height and repetition count, so by default a
                // 3×3 window is applied twice.
                szs3_FclfLabels = new CSzs3D("Largura:", "Altura:", "Nº de Repetições:");
                szs3_FclfValores = new CSzs3D("3", "3", "2");

                // The packing call runs first. Then AbreECriaBMP shows the open dialog, and
                // Mediana_FclfPt2Int is bound on the bitmap it returns; the helper receives both.
                ProcessaESalvaBMP( Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                                   AbreECriaBMP(strDlgLeg).Mediana_FclfPt2Int );
            }

            else if (intSubmenu == 2) // valor mínimo 2D em imagem
            {
              strDlgLeg = "Abrir a imagem para obter a imagem de mínimos...";
              szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem de mínimos...", strFiltroMedianaIdentificador, "A imagem de mínimos foi criada.\nDeseja salvá-la?");
              szs3_FclfLeg00 = new CSzs3D( strFiltroMedianaIdentificador );
              // Minimum and maximum (indices 2 and 4) take only columns and rows, 3 by 3 by
              // default, and no repetition count.
              szs3_FclfLabels = new CSzs3D("Colunas:", "Linhas:");
              szs3_FclfValores = new CSzs3D("3", "3");
              // Minimo_FclfPt2 here and Maximo_FclfPt2 in the next branch are bound on the opened
              // bitmap in the same way as the median.
              ProcessaESalvaBMP( Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                                 AbreECriaBMP(strDlgLeg).Minimo_FclfPt2 );
            }

            else if (intSubmenu == 4) // valor máximo 2D em imagem
            {
              strDlgLeg = "Abrir a imagem para obter a imagem de máximos...";
              szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem de máximos...", strFiltroMedianaIdentificador, "A imagem de máximos foi criada.\nDeseja salvá-la?");
              szs3_FclfLeg00 = new CSzs3D( strFiltroMedianaIdentificador );
              szs3_FclfLabels = new CSzs3D("Colunas:", "Linhas:");
              szs3_FclfValores = new CSzs3D("3", "3");
              ProcessaESalvaBMP( Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                                 AbreECriaBMP( strDlgLeg ).Maximo_FclfPt2 );
            }

            else if (intSubmenu == 5) // Máximo, pixel a pixel, entre duas imagens
            {
                // Index 5 combines two images: CBitmap.Maximo goes to the same two-BMP helper that
                // subtraction uses in the arithmetic menu, and the end message is
                // strMensagemSaidaBMP.
                szs3_Dlg2Abrir0 = new CSzs3D("Abrir a PRIMEIRA imagem...", "Abrir a SEGUNDA imagem com mesmas dimensões...");
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem de máximos, pixel a pixel...", strFiltroMedianaIdentificador, strMensagemSaidaBMP);
                AbreDoisBMPsCriaProcessaESalvaBMP(
                  Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim( ),
                  CBitmap.Maximo
                );
            }

            else if (intSubmenu == 8) // filtro de máximo e mínimo em uma imagem
            {
              // Index 8 is a midpoint filter. By the caption each window yields (max + min) / 2;
              // for example, values ranging from 40 to 200 give 120.
              strDlgLeg = "Abrir a imagem para obter a imagem de (max + min) / 2...";
              szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem de (max + min) / 2...", Text, "A imagem de (max + min) / 2 foi criada.\nDeseja salvá-la?");
              szs3_FclfLeg00 = new CSzs3D("Filtro de (max + min) / 2 para uma imagem");
              szs3_FclfLabels = new CSzs3D("Colunas:", "Linhas:");
              szs3_FclfValores = new CSzs3D("3", "3");
              ProcessaESalvaBMP( Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                                 AbreECriaBMP(strDlgLeg).MinimoMaximo_FclfPt2 );
            }

            else if (intSubmenu == 9) // médias alfa-trimmed em uma imagem
            {
              strDlgLeg = "Abrir a imagem para obter a imagem de médias alfa-trimmed...";
              szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem de médias alfa-trimmed...", Text, "A imagem de médias alfa-trimmed foi criada.\nDeseja salvá-la?");
              szs3_FclfLeg00 = new CSzs3D("Filtro de médias alfa-trimmed para uma imagem");
              // The third field is d, bounded by its label to 0 <= d <= mn-1. Reading m and n as
              // width and height, the default 3×3 window gives mn = 9, so d may be 0 to 8; it
              // defaults to 2.
              szs3_FclfLabels = new CSzs3D("Largura:", "Altura:", "d (0 <= d <= mn-1):");
              szs3_FclfValores = new CSzs3D("3", "3", "2");
              ProcessaESalvaBMP( Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                                 AbreECriaBMP(strDlgLeg).MediaAlfaTrimmed_FclfPt3 );
            }

            else if (intSubmenu == 10) // Filtragem Adaptável de Médias da imagem ruidosa
            {
                strDlgLeg = "Abrir a imagem ruidosa para filtragem...";
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem de solicitada...", Text, "A imagem filtrada foi criada.\nDeseja salvá-la?");
                szs3_FclfLeg00 = new CSzs3D("Filtragem de ruídos");
                // The third field is the noise standard deviation, which defaults to 32, used with
                // a 3×3 window.
                szs3_FclfLabels = new CSzs3D("Largura:", "Altura:", "Desvio-Padrão do Ruído:");
                szs3_FclfValores = new CSzs3D("3", "3", "32");
                ProcessaESalvaBMP( Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                                   AbreECriaBMP(strDlgLeg).FiltroAdaptavelMedias_FclfPt3 );
            }

            else if (intSubmenu == 11) // Filtragem Adaptável de Medianas 2D da imagem ruidosa
            {
                strDlgLeg = "Abrir a imagem para filtragem com mediana adaptável...";
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem mediana adaptável...", Text, "A imagem mediana adaptável foi criada.\nDeseja salvá-la?");
                szs3_FclfLeg00 = new CSzs3D("Filtro de mediana adaptável para uma imagem");
                // The adaptive median takes a single maximum window size, which the label requires
                // to be odd (default 7), and a repetition count of 2.
                szs3_FclfLabels = new CSzs3D("Dimensão Máxima (Ímpar):", "Nº de Repetições:");
                szs3_FclfValores = new CSzs3D("7", "2");
                ProcessaESalvaBMP( Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                                   AbreECriaBMP(strDlgLeg).FiltroAdaptavelMedianas_FclfPt2 );
            }

            else if (intSubmenu == 13) // Filtragem Adaptável MMSE da imagem ruidosa
            {
                strDlgLeg = "Abrir a imagem para filtragem adaptável MMSE...";
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem adaptável MMSE...", Text, "A imagem filtrada foi criada.\nDeseja salvá-la?");
                szs3_FclfLeg00 = new CSzs3D("Filtro Adaptável MMSE");
                szs3_FclfLabels = new CSzs3D("Dimensão (Ímpar):", "Desvio Padrão:", "Número de Repetições:");
                // The defaults are a window of 5, standard deviation "8,00" and 3 repetitions,
                // with the same comma decimal as the other decimal defaults.
                szs3_FclfValores = new CSzs3D("5", "8,00", "3");
                ProcessaESalvaBMP( Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                                   AbreECriaBMP(strDlgLeg).FiltroAdaptavelMMSE_FclfPt3 );
            }

            else if (intSubmenu == 15) // Filtragem Adaptável de Difusão Anisotrópica da imagem ruidosa
            {
                strDlgLeg = "Abrir a imagem para filtragem com base em parâmetro de difusão...";
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem filtrada...", Text, "A imagem filtrada foi criada.\nDeseja salvá-la?");
                szs3_FclfLeg00 = new CSzs3D("Filtro baseado em parâmetro de difusão");
                szs3_FclfLabels = new CSzs3D("Parâmetro de Difusão (K):", "Const. de Integração (dt):", "Número de Repetições:");
                // K defaults to "4,00" and the integration step dt to "0,15", with 3 repetitions.
                szs3_FclfValores = new CSzs3D("4,00", "0,15", "3");
                ProcessaESalvaBMP( Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                                   AbreECriaBMP( strDlgLeg ).FiltroAdaptavelDifusaoAnisotropica_FclfPt3 );
            }


            else if (intSubmenu == 100) // Filtragem medianas 2D em imagens, com filtros do Aforge.NET
            {
              // Index 100 uses a different packer. Its two strings are the open and save dialog
              // captions, so the target file, a PNG by the caption, is chosen here, and the end
              // message asks whether to close DIP instead of whether to save.
              szs3_Dlg1Abrir1Salvar0 = new CSzs3D("Abrir a imagem para filtragem com base na mediana (Implementação da Aforge.NET)...", "Salvar o arquivo PNG com a imagem filtrada pela mediana como...");
              szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem filtrada...", Text, "A imagem mediana (implementação Aforge.NET) foi salva.\nDeseja fechar o DIP?");
              // A single label/value field takes the filter order, default "3", labelled as an odd
              // number.
              szs3_FclfLegLabelValor = new CSzs3D("Filtro de medianas (Aforge.NET)", "Ordem do Filtro (nº ímpar):", "3");
              // No AbreECriaBMP call is made here; the open caption travels in the packed texts,
              // and CBitmap.Mediana_FclfInt is passed through the type name.
              ProcessaESalvaBMP( Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor(),
                                 CBitmap.Mediana_FclfInt );
            }

            else if (intSubmenu == 1) // filtragem Mediana 3D
            {
              // Index 1 is the 3D median: a 3×3×3 window over columns, rows and slices, repeated
              // twice by default through the extra label/value field.
              strDlgLeg = "Abrir pilha SGI para filtragem com mediana...";
              szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI mediana...", Text, "A pilha SGI de imagens medianas foi salva.\nDeseja fachar o DIP?");
              szs3_FclfLeg00 = new CSzs3D("Filtro 3D de medianas");
              szs3_FclfLabels = new CSzs3D("Colunas:", "Linhas:", "Fatias:" );
              szs3_FclfValores = new CSzs3D("3", "3", "3");
              szs3_FclfLegLabelValor = new CSzs3D("Mais Dados de Entrada", "Nº de Repetições:", "2");
              // The argument order is the linear 3D branches' without the leading measure: texts
              // packed from five fields, then Mediana_2Fclf bound on the opened stack.
              ProcessaESalvaSGI( Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor(),
                                 AbreECriaSGI( strDlgLeg ).Mediana_2Fclf );
            }

            else if (intSubmenu == 3) // filtragem Min 3D - filtro 3D que seleciona o menor pixel da janela
            {
              strDlgLeg = "Abrir pilha SGI para filtragem com mínimo...";
              szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI de imagens de mínimos...", Text, "A pilha SGI de imagens de mínimos foi criada.\nDeseja salvá-la?");
              szs3_FclfLeg00 = new CSzs3D("Filtro Min 3D");
              szs3_FclfLabels = new CSzs3D("Colunas:", "Linhas:", "Fatias:");
              szs3_FclfValores = new CSzs3D("3", "3", "3");
              // Indices 3 and 6 pass ptr3dLarguras_FclfTextBoxLabel first and the statistic last.
              // Both run the same ToCFantomaSGI_Fclf, so CEstatistica.Minimo or
              // CEstatistica.Maximo alone decides which value each 3D window keeps.
              ProcessaESalvaSGI( ptr3dLarguras_FclfTextBoxLabel,
                                 Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                                 AbreECriaSGI(strDlgLeg).ToCFantomaSGI_Fclf, // array3D de fantomas SGI
                                CEstatistica.Minimo
                                 );
            }

            else if (intSubmenu == 6) // filtrangem 3D Max 3D- filtro que escolhe o maior pixel da janela 3D
            {
              strDlgLeg = "Abrir pilha SGI para filtragem com máximo...";
              szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI de imagens de máximos...", Text, "A pilha SGI de imagens de máximos foi criada.\nDeseja salvá-la?");
              szs3_FclfLeg00 = new CSzs3D("Filtro Max 3D");
              szs3_FclfLabels = new CSzs3D("Colunas:", "Linhas:", "Fatias:");
              szs3_FclfValores = new CSzs3D("3", "3", "3");
              ProcessaESalvaSGI( ptr3dLarguras_FclfTextBoxLabel,
                                 Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                                 AbreECriaSGI(strDlgLeg).ToCFantomaSGI_Fclf,
                                CEstatistica.Maximo
                                 );
            }

            else if (intSubmenu == 7)
            {
              // Index 7 opens two SGI stacks and combines them with CEstatistica.Maximo through
              // the statistics variant of the two-stack helper; the message calls the result the
              // local maxima of both inputs.
              szs3_Dlg2Abrir0 = new CSzs3D("Abra a 1ª pilha de imagens SGI...", "Abra a 2ª pilha de imagens SGI...");
              szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI de imagens de máximos locais...", Text, "A pilha de imagens SGI contendo os máximos locais\ndas duas entradas foi salva.\nDeseja fechar o DIP?");
              AbreCriaDoisSGIsProcessaESalvaSGI_Estatistica(
                Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim(),
                CEstatistica.Maximo
              );
            }

            else if (intSubmenu == 12) // filtragem 3D de mediana adaptável
            {
                // The 3D adaptive median has the same defaults as the 2D index 11, an odd maximum
                // size of 7 and 2 repetitions, with ptr3dLarguras_FclfTextBoxLabel passed ahead of
                // the texts.
                strDlgLeg = "Abrir pilha SGI para filtragem com mediana adaptável...";
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI filtrada...", Text, "A pilha SGI de imagens foi filtrada.\nDeseja salvá-la?");
                szs3_FclfLeg00 = new CSzs3D("Filtro 3D Adaptável de Medianas");
                szs3_FclfLabels = new CSzs3D("Dimesão Máxima (Ímpar):", "Nº de Repetições:");
                szs3_FclfValores = new CSzs3D("7", "2");
                ProcessaESalvaSGI( ptr3dLarguras_FclfTextBoxLabel,
                                   Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                                   AbreECriaSGI(strDlgLeg).FiltroAdaptavelMedianas_Fclf );
            }

            else if (intSubmenu == 14) // Filtragem Adaptável MMSE em pilha 3D
            {
              // The 3D MMSE branch has the same defaults as the 2D index 13: 5, "8,00" and 3.
              strDlgLeg = "Abrir pilha SGI para filtragem MMSE...";
              szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI filtrada...", Text, "A pilha SGI de imagens foi filtrada.\nDeseja salvá-la?");
              szs3_FclfLeg00 = new CSzs3D("Filtro MMSE");
              szs3_FclfLabels = new CSzs3D("Dimensão (Ímpar):", "Desvio Padrão:", "Número de Repetições:");
              szs3_FclfValores = new CSzs3D("5", "8,00", "3");
              ProcessaESalvaSGI( ptr3dLarguras_FclfTextBoxLabel,
                                 Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                                 AbreECriaSGI(strDlgLeg).FiltroAdaptavelMMSE_Fclf );
            }

        } // fim Sub MenuItemFiltrosNaoLineares_Click(...) *** fim void
    } // fim class Form1
} // fim namespace DIP
