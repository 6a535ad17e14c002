/*
 * Handles clicks on the color-image processing menu. It turns the clicked item's numeric ID into
 * one operation: building color cubes and palettes, converting between RGB, CMYK and HSI
 * components, pseudocoloring, smoothing, sharpening, subtracting, segmenting and finding edges on
 * 2D images and on RGB or SGI stacks. Most branches first assign shared Form1 fields holding
 * dialog captions, progress and closing texts, parameter labels and defaults. They then pass those
 * fields, directly or through a Vtszs3_ call whose name lists them, to a generic open, process and
 * save helper, together with a processing method. A few IDs instead open a separate window through
 * FormasWF_RENVOTRA.
 */
using System;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using QualaLor;
using DIP.Properties;

namespace DIP
{
   public partial class Form1 : CForm
   {
      /// <summary>
      /// Dispatches on the menu ID with nested range tests: below 50, then 50 to 99, then 100 to
      /// 149 split at 125, then single IDs and small ranges from 150 up to 500. An ID matching no
      /// branch reaches a bare return or the end of the method. In that case nothing is processed,
      /// although fields assigned before the exact test may already have changed.
      /// </summary>
      private void MenuItemProcessamentoImagensColoridas_Click(object sender, EventArgs e)
      {
         // Only this integer steers the branches below, so renumbering a menu item means changing
         // its test here as well.
         int iID = MensageiroMenuItemWF(sender);
         // Rainbow table name taken from the project resources. Only IDs 6 and 52 pass it on, but
         // it is read on every click.
         string strNomeArquivoArcoIris = Resources.rainbow_gp;

         // IDs 0 to 6 and 10 to 12 build cubes, palettes and HSI or RGB conversions. IDs 7 to 9
         // and 13 to 49 return without work.
         if (iID < 50)
         {
            if (iID < 10)
            {
               // Progress caption for IDs 0 and 1, derived from the form title. For example, a
               // title "Criar Cubo" becomes "Obtendo Cubo", and a title without "Criar" passes
               // through unchanged. It is computed for every ID below 10, even when that branch
               // does not use it.
               string strDlgLegFim = Text.Replace("Criar", "Obtendo");

               if (iID == 0)//"Salvar Cubo de Cores RGB", 
               {
                  szs3_DlgLeg00 = new CSzs3D("Salvar pilha RGB do cubo de cores como...");
                  szs3_JanExecucaoPadraoFim = new CSzs3D(strDlgLegFim, Text, "O arquivo RGB contendo o Cubo de Cores RGB foi salvo em\n{0}\nDeseja FECHAR O PROGRAMA?");
                  // IDs 0 and 1 share the save-dialog caption. They differ only in the CFantomaRGB
                  // writer passed here and in the closing text.
                  CriaProcessaESalvaRGB(Vtszs3_DlgLeg00_JanExecucaoPadraoFim(), CFantomaRGB.WriteCuboCoresRGB);
               }
               else if (iID == 1)//"Salvar Cubo de Cores RGB Seguras"
               {
                  szs3_DlgLeg00 = new CSzs3D("Salvar pilha RGB do cubo de cores como...");
                  szs3_JanExecucaoPadraoFim = new CSzs3D(strDlgLegFim, Text, "O arquivo RGB contendo o Cubo de Cores RGB Seguras foi salvo em\n{0}\nDeseja FECHAR O PROGRAMA?");
                  CriaProcessaESalvaRGB(Vtszs3_DlgLeg00_JanExecucaoPadraoFim(), CFantomaRGB.WriteCuboCoresSegurasRGB);
               }
               else if (iID == 2)//"Obter uma Fantoma Colorida Localmente"
               {
                  szs3_DlgLeg00 = new CSzs3D("Selecione os arquivos de imagem...");
                  szs3_JanExecucaoPadraoFim = new CSzs3D(strDlgLegFim, Text, strMensagemSaidaRGB);
                  // Asks for several BMP files, restricted by EnumImageFormat.bmp, and passes
                  // CFantomaRGB.ToCFantomaRGB as the step that builds one RGB stack from them.
                  // strMensagemSaidaRGB is a shared closing text that other RGB-stack branches
                  // reuse.
                  AbreCriaBMPsProcessaESalvaRGB(Vtszs3_DlgLeg00_JanExecucaoPadraoFim(), EnumImageFormat.bmp, CFantomaRGB.ToCFantomaRGB);
               }
               else if (iID == 3)//"Obter Fantoma Colorida Localmente Reamostrada em XYZ");
               {
                  // ID 3 sets no separate open-dialog field: szs3_DlgLegFclfLeg0 carries both the
                  // file-dialog caption and the resampling form caption.
                  szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha RGB...", Text, strMensagemSaidaRGB);
                  szs3_DlgLegFclfLeg0 = new CSzs3D("Selecione APENAS os arquivos de imagem...", "Dados para a Reamostragem Volumar");
                  szs3_FclfLabels = new CSzs3D("Nº de Colunas:", "Nº de Linhas", "Nº de Fatias:");
                  // The labels and default values line up by position as columns, rows and slices.
                  // The defaults ask for a 256 x 256 x 256 result, entered as text the user may
                  // edit.
                  szs3_FclfValores = new CSzs3D("256", "256", "256");
                  // Layout widths for the parameter form, used by the overload that takes a
                  // Point3D first. Branches 150, 151, 175, 176 and 215 to 219 assign their own
                  // widths before use.
                  ptr3dLarguras_FclfTextBoxLabel = new Point3D(350, 30, 200);
                  AbreCriaBMPsProcessaESalvaRGB(EnumImageFormat.bmp, ptr3dLarguras_FclfTextBoxLabel, Vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores(), CFantomaRGB.ReamostragemXYZ_Fclf);
               }
               else if (iID == 4)//"Obter Imagem RGB com base nas Componentes Volumar R, G e B"
               {
                  // One caption per open dialog, in R, G, B order. ID 4 calls the three-image
                  // helper with a leading false, while IDs 11 and 55 use the overload without it.
                  szs3_Dlg3Abrir = new CSzs3D("Abrir uma Imagem da Componente R...", "Abrir uma Imagem da Componente G...", "Abrir uma Imagem da Componente B...");
                  szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem RGB a partir das suas componentes...", Text, "A imagem RGB foi criada.\nDeseja salvá-la?");
                  AbreTresBMPsCriaProcessaESalvaBMP(false, Vtszs3_Dlg3Abrir_JanExecucaoPadraoFim(), CBitmap.ToCBitmap_RGB);
               }
               else if (iID == 5)//"Obter Imagem de Cores Seguras"
               {
                  szs3_JanExecucaoPadraoFim = new CSzs3D("Construindo a imagem de cores seguras...", Text, strMensagemSaidaBMP);
                  // No input file is opened here. CriaImagemCoresSeguras produces the image, so
                  // only the progress and closing texts are set, and that field is passed
                  // directly.
                  CriaProcessaESalvaBMP(szs3_JanExecucaoPadraoFim, CriaImagemCoresSeguras);
               }
               else if (iID == 6)//"Obter Imagem Horizontal do Arco-Íris"
               {
                  szs3_JanExecucaoPadraoFim = new CSzs3D("Construindo a imagem do arco-íris...", Text, strMensagemSaidaBMP);
                  // Two captions for the parameter form: one for the size group and one for the
                  // orientation choice.
                  szs3_FclfLegCrbJan0 = new CSzs3D("Dimensões da Imagem (pixel) Supondo Orientação Horizontal", "Orientação do Mapa de Cores");
                  szs3_FclfLabels = new CSzs3D("Largura:", "Altura:");
                  // A default width of 256 and height of 32 describe a horizontal strip. The two
                  // strsLegsRadioButton entries below are the orientation choices, shown in that
                  // order.
                  szs3_FclfValores = new CSzs3D("256", "32");
                  strsLegsRadioButton = new string[2] { "Horizontal", "Vertical (Cria a Imagem Horizontal e a Gira de 90º)" };
                  // Receives the resource table name together with the packed texts, the
                  // orientation choices and CBitmap.ImagemDoArcoIris as the builder.
                  AbreTXTCriaProcessaESalvaBMP(strNomeArquivoArcoIris, Vtszs3_JanExecucaoPadraoFim_FclfLegCrbJan0_FclfLabels_FclfValores(), strsLegsRadioButton, CBitmap.ImagemDoArcoIris);
               }
               else
                  return;
            }
            else if (iID < 20)
            {
               if (iID == 10)//"Obter Componentes HSI"
               {
                  szs3_DlgLeg00 = new CSzs3D("Abrir uma imagem para obter suas componentes HSI...");
                  szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo as componentes HSI da imagem de entrada...", Text, "As imagens das componentes HSI foram salvas na pasta\n{0}.\nDeseja FECHAR O PROGRAMA?");
                  // ID 10 and ID 102 both name CBitmap.CriaImagensComponentesHSI, but through
                  // different helpers. Here the dialog and progress texts travel as one value,
                  // while 102 also passes a creator routine and a separate saver.
                  AbreECriaBMPProcessaESalvaBMPs(Vtszs3_DlgLeg00_JanExecucaoPadraoFim(), CBitmap.CriaImagensComponentesHSI);
               }
               else if (iID == 11)//"Obter Imagem RGB Dadas a H, a S e a I"
               {
                  szs3_Dlg3Abrir = new CSzs3D("Abrir a Imagem de MATIZAÇÃO (H)...", "Abrir a Imagem de SATURAÇÃO (S)...", "Abrir a Imagem de INTENSIDADE (I)...");
                  szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem RGB a partir das componentes H, S e I...", Text, "A imagem RGB foi criada.\nDeseja salvá-la?");
                  AbreTresBMPsCriaProcessaESalvaBMP(Vtszs3_Dlg3Abrir_JanExecucaoPadraoFim(), CBitmap.ToCBitmap_HSI);
               }
               else if (iID == 12)//"Salvar Cubo de Cores Componentes HSI RGB"
               {
                  szs3_DlgLeg00 = new CSzs3D("Salvar as pilhas RGB (apenas o nome-base) das componentes HSI do cubo de cores como...");
                  szs3_JanExecucaoPadraoFim = new CSzs3D("Criando o cubo de cores, obtendo e salvando suas componentes HSI...", Text, "Os arquivos SGI contendo as componentes HSI\ndo cubo de cores foram salvos em\n{0}\nDeseja FECHAR O PROGRAMA?");
                  // Takes only the packed texts and no processing delegate. The dialog caption
                  // asks for a base name rather than a full file name.
                  CriaCuboCoresESalvaComponentesHSI(Vtszs3_DlgLeg00_JanExecucaoPadraoFim());
               }
               else
                  return;
            }
            else
               return;
         }
         else if (iID < 100)
         {
            // IDs 50 to 55 pseudocolor or recombine images. IDs 56 to 99 return without work.
            if (iID == 50)//"Pseudocolorir uma Imagem"
            {
               strDlgLeg = "Abrir uma imagem para filtragem...";
               szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem filtrada...", Text, "A imagem filtrada foi criada.\nDeseja salvá-la?");
               // The default of 8 partition levels is given as text in the parameter form and
               // passed with ImagemPseudocolorida_Fclf as the processing step.
               szs3_FclfLegLabelValor = new CSzs3D("Filtro baseado na quantidade de níveis de partição", "Quantidade de Níveis de Partição:", "8");
               AbreECriaProcessaESalvaBMP(strDlgLeg, Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), ImagemPseudocolorida_Fclf);
            }
            else if (iID == 51)//"Mapear uma Imagem em Pseudocolorida por Ids"
            {
               strDlgLeg = "Abrir a imagem para mapeamento de ids...";
               szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem mapeada...", Text, strMensagemSaidaBMP);
               // The form title Text doubles as the parameter-form caption, and the number of
               // mapped IDs defaults to 1.
               szs3_FclfLegLabelValor = new CSzs3D(Text, "Quantidade de Ids Mapeados:", "1");
               AbreECriaProcessaESalvaBMP(strDlgLeg, Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), ImagemPseudocoloridaMapa_Fclf);
            }
            else if (iID == 52)//"Obter Imagem Mapeada pelo Arco-Íris"
            {
               strDlgLeg = "Abrir uma imagem para obter a imagem do arco-íris...";
               szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem do arco-íris...", Text, strMensagemSaidaBMP);
               // C# evaluates arguments left to right, so AbreECriaBMP shows its open dialog and
               // loads the image before ProcessaESalvaBMP is entered. The method group bound to
               // that loaded image is the processing step handed over. The same order applies to
               // every branch that calls AbreECriaBMP, AbreECriaRGB or AbreECriaSGI inside an
               // argument list.
               ProcessaESalvaBMP(strNomeArquivoArcoIris, szs3_JanExecucaoPadraoFim, AbreECriaBMP(strDlgLeg).ImagemMapeadaComCoresArcoIris);
            }
            else if (iID == 53)//"Pseudocolorir com base na função módulo do seno"
            {
               strDlgLeg = "Abrir a imagem para obtenção da imagem pseudocolorida com base na função Módulo do Seno...";
               szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem pseudocolorida solicitada...", Text, strMensagemSaidaBMP);

               // Each row holds a label followed by the amplitude, frequency and phase of one
               // channel's sine-modulus curve. All values are strings with a comma decimal
               // separator, like the other defaults such as "2,5" and "0,7".
               listaEntrada_Plh = CConverte.ToArrayList(new string[3, 4]{{"fR (AR, freqR, faseR)", "255", "1,76", "0"},        // AR=255, freqR=1,76, faseR= em graus
                                                                         {"fG (AG, freqG, faseG)", "255", "1,76", "-30"},      // AG=255, freqG=1,76, faseG= em graus
                                                                         {"fB (AB, freqB, faseB)", "255", "1,76", "-75"}});    // AB=255, freqB=1,76, faseB= em graus
               // Four empty column titles, one for each of the four entries per row above, so
               // every header text is empty.
               strsNomesColunas_Plh = new string[4] { "", "", "", "" };
               szs3_PlhLegJanTab0 = new CSzs3D(Text, "Dados para a Função Módulo do Seno");
               // The table data and captions are ready before the image is chosen, because the
               // open dialog runs while the last argument is evaluated.
               ProcessaESalvaBMP(Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(), listaEntrada_Plh, strsNomesColunas_Plh, AbreECriaBMP(strDlgLeg).ImagemPseudocolorida_ModuloSeno);
            }
            else if (iID == 54)//"Formas de Conjunto de Gaussianas a Partir da Suavização da Imagem do Arco-Íris"
               FormasWF_RENVOTRA(EnumMinhasJanelasWF.Menu_Plot3DFormaTridimensional);
            else if (iID == 55)//"Obter Multiespectral"
            {
               // Any three monochrome images can be used. Dialog order alone decides which one
               // becomes R, G or B.
               szs3_Dlg3Abrir = new CSzs3D("Abrir a Imagem Monocromática a Ser Usada como a Componente R...", "Abrir a Imagem Monocromática a Ser Usada como a Componente G...", "Abrir a Imagem Monocromática a Ser Usada como a Componente B...");
               szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem multiespectral a partir das componentes RGB...", Text, "A imagem multiespectral RGB foi criada.\nDeseja salvá-la?");
               AbreTresBMPsCriaProcessaESalvaBMP(Vtszs3_Dlg3Abrir_JanExecucaoPadraoFim(), CBitmap.ImagemMultiespectral);
            }
            else
               return;
         }
         else if (iID < 150)
         {
            // IDs 100 to 124 work on single color images, and IDs 125 to 149 work on RGB and SGI
            // stacks.
            if (iID < 125)
            {
               // This field is built before the exact ID is tested, so every ID from 100 to 124
               // replaces it. That includes IDs 103 to 111 and unmatched IDs, which never read it.
               // ID 100 uses it as built, while IDs 101 and 102 keep the captions and assign their
               // own closing message through STRW.
               szs4_DlgLegJanExecucaoPadraoFim = new CSzs4D("Abrir uma Imagem Colorida...", "Obtendo as imagens das componentes...", Text, "As imagens das componentes RGB foram salvas\nna pasta da imagem de entrada.\nDeseja FECHAR O PROGRAMA?");

               if (iID == 100)//"Obter Componentes RGB"
                  AbreCriaBMPProcessaESalvaBMPs(szs4_DlgLegJanExecucaoPadraoFim, CriaImagensComponentes, CBitmap.CriaImagensComponentesRGB, CBitmap.SalvaImagem_ComponentesRGB);
               else if (iID == 101)//"Obter Componentes CMYK"
               {
                  szs4_DlgLegJanExecucaoPadraoFim.STRW = "As imagens das componentes CMYK foram salvas\nna pasta da imagem de entrada.\nDeseja FECHAR O PROGRAMA?";
                  // Passes three delegates: the routine CriaImagensComponentes, then a component
                  // creator and a saver. ID 100 takes its saver from CBitmap, while IDs 101 and
                  // 102 name unqualified savers.
                  AbreCriaBMPProcessaESalvaBMPs(szs4_DlgLegJanExecucaoPadraoFim, CriaImagensComponentes, CBitmap.CriaImagensComponentesCMYK, SalvaImagem_ComponentesCMYK);
               }
               else if (iID == 102)//"Obter Componentes HSI"
               {
                  szs4_DlgLegJanExecucaoPadraoFim.STRW = "As imagens das componentes HSI foram salvas\nna pasta da imagem de entrada.\nDeseja FECHAR O PROGRAMA?";
                  AbreCriaBMPProcessaESalvaBMPs(szs4_DlgLegJanExecucaoPadraoFim, CriaImagensComponentes, CBitmap.CriaImagensComponentesHSI, SalvaImagem_ComponentesHSI);
               }
               else if (iID == 103)//"Ajustar Intensidades de Cor"
               {
                  szs3_DlgLeg00 = new CSzs3D("Abrir a imagem para ajuste de intensidades...");
                  szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo as imagens com intensidades ajustadas", Text, "As imagens com intensidades ajustadas foram salvas\nna pasta da imagem de entrada.\nDeseja FECHAR O PROGRAMA?");
                  // The factor is typed as text with a comma decimal, defaulting to 0,7 inside the
                  // range its label states.
                  szs3_FclfLegLabelValor = new CSzs3D(Text, "Fator de Ajuste (0 < k < 1):", "0,7");
                  // This overload receives only the packed texts; no processing delegate is named
                  // in the call.
                  AbreCriaBMPProcessaESalvaBMPs(Vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor());
               }
               else if (iID == 104)//"Obter Imagem Complementar RGB"
               {
                  strDlgLeg = "Abrir uma imagem colorida para obter o seu complementar RGB...";
                  szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem complementar...", Text, "A imagem complementar baseada nas componentes RGB foi criada.\nDeseja salvá-la?");
                  // IDs 104 and 105 differ only in the complement method bound to the loaded image
                  // (RGB or HSI) and in their captions.
                  ProcessaESalvaBMP(szs3_JanExecucaoPadraoFim, AbreECriaBMP(strDlgLeg).CriaImagemComplementarRGB);
               }
               else if (iID == 105)//"Obter Imagem Complementar HSI"
               {
                  strDlgLeg = "Abrir uma imagem colorida para obter o seu complementar HSI...";
                  szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem complementar...", Text, "A imagem complementar baseada nas componentes HSI foi criada.\nDeseja salvá-la?");
                  ProcessaESalvaBMP(szs3_JanExecucaoPadraoFim, AbreECriaBMP(strDlgLeg).CriaImagemComplementarHSI);
               }
               else if (iID == 106)//"Obter Informações de Destaques de Componentes em Cada Pixel (SOMENTE PARA IMAGEM RGB)"
               {
                  strDlgLeg = "Abrir uma imagem RGB para obter informações...";
                  // The closing message has three placeholders, one per R, G and B value.
                  szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo as informações na imagem RGB...", Text, "Componentes RGB obtidas:({0}, {1}, {2})\nDeseja FECHAR O PROGRAMA?");
                  szs3_CrbLeg00 = new CSzs3D("Escolha uma Componente RGB");
                  // The threshold for the dominant component defaults to 128. szs3_CrbLeg00 titles
                  // the choice among the names in CRGB.strsNomesComponentesRGB.
                  szs3_FclfLegLabelValor = new CSzs3D(Text, "Valor Limiar da Componente Dominante:", "128");
                  ProcessaESalvaINFO(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00(), CRGB.strsNomesComponentesRGB, AbreECriaBMP(strDlgLeg).ObtemPixelComponenteMaximaRGB_FclfCrb);
               }
               else if (iID == 107 || iID == 108)//"Obter Cubo ou Esferas de Cores a Partir de uma Componente RGB
               {
                  // Prefixes the form title, and the change stays on the form after the click.
                  // Every CSzs3D below is built after this line, so each one carries the prefixed
                  // title.
                  Text = "Destacar Cores " + Text;
                  // The closing text depends on the ID: 107 speaks of a color cube and 108 of a
                  // color sphere. The same choice reaches the helper below as the boolean iID ==
                  // 107.
                  szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a componente RGB solicitada...", Text, (iID == 107) ? "A imagem destacando a componente RGB solicitada\nem um cubo de cores foi criada.\nDeseja salvá-la?" :
                                                                                                                        "A imagem destacando a componente RGB solicitada\nem uma esfera de cores foi criada.\nDeseja salvá-la?");
                  szs3_FclfLegLabelValor = new CSzs3D(Text, "Valor Limiar da Componente Dominante:", "128");
                  szs3_DlgLegCrbLegPlhLeg = new CSzs3D("Abrir a imagem para obter uma componente RGB...", Text, "Escolha uma Componente RGB");
                  AbreCriaProcessaESalvaBMP(iID == 107, Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_DlgLegCrbLegPlhLeg(), CRGB.strsNomesComponentesRGB);
               }
               else if (iID == 109)//"Visão de Cor de um Pixel"
                  FormasWF_RENVOTRA(EnumMinhasJanelasWF.Menu_VisaoCorPixel);
               else if (iID == 110)//"Transformações de Intensidades Lineares Complementadas com o Controle do Tons para as Componentes C, M e Y"
               {
                  szs3_JanExecucaoPadraoFim = new CSzs3D("Realizando a transformação requerida sobre a imagem de entrada...", Text, strMensagemSaidaBMP_RGB);
                  // The caption states the transform s = c * r ^ γ with positive parameters. By
                  // that formula, the defaults c = 1 and γ = 2,5 map r = 0,5 to 0,5^2,5, which is
                  // about 0,177.
                  szs3_FclfLegCrbJanGrp = new CSzs3D(Text, Text, "Parâmetros (> 0) para a transformação s = c * r ^ γ");
                  szs3_FclfLabels = new CSzs3D("c:", "γ:");
                  szs3_FclfValores = new CSzs3D("1", "2,5");
                  AbreCriaProcessaESalvaBMP(Vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores(), CRGB.strsNomesComponentesCMYK, CBitmap.TransPotencialCMYK_FclfCrb);
               }
               else if (iID == 111)//"Equalização de Histograma - Componentes RGB"
               {
                  szs3_DlgLeg00 = new CSzs3D("Abrir imagem para equalização do seu histograma...");
                  szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo as imagens de equalização de intensidade + saturação...", Text, "As imagens da equalização de INTENSIDADE\ne a do aumento de SATURAÇÃO foram salvas.\nDeseja fechar o programa?");
                  szs3_PlhLegJanTab0 = new CSzs3D("Transformações com Três Funções Lineares - Para a Imagem Saturada", "Pontos (r1, s1) e (r2, s2)");
                  // Two control points as text, (r1, s1) = (0, 32) and (r2, s2) = (224, 255), one
                  // per row. Each row has two entries, matching the two column names that follow.
                  mts2d_Plh = new string[2, 2] { { "0", "32" }, { "224", "255" } };
                  strsNomesColunas_Plh = new string[2] { "Entrada (r)", "Saída (s)" };
                  // EqualizacaoHistogramaIntensidadeSaturacao_Plh is the processing step. The
                  // table and its column names reach the helper as separate arguments, so their
                  // widths must stay equal.
                  AbreCriaBMPProcessaESalvaBMPs(Vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0(), mts2d_Plh, strsNomesColunas_Plh, EqualizacaoHistogramaIntensidadeSaturacao_Plh);
               }
               else
                  return;
            }
            else
            {
               // IDs 125 to 128 read stacks rather than single images. IDs 129 to 149 return
               // without work.
               if (iID == 125)//"Obter Componentes Volumar das Cores Básicas RGB"
               {
                  strDlgLeg = "Abrir a imagem a ser separada em suas componentes RGB...";
                  szs4_DlgLegJanExecucaoPadraoFim = new CSzs4D("Salvar as pilhas SGI das compenentes R, G e B com o NOME BASE...", "Obtendo as componentes R, G e B da imagem de entrada...", Text, "As imagens componentes R, G e B foram salvas.\nDeseja fechar o DIP?");
                  // SalvaComponentesRGB is bound to the stack that AbreECriaRGB loads. The first
                  // string of the CSzs4D is the save-dialog caption asking for a base name.
                  ProcessaESalvaRGBs(szs4_DlgLegJanExecucaoPadraoFim, AbreECriaRGB(strDlgLeg).SalvaComponentesRGB);
               }
               else if (iID == 126)//"Gráfico de resumo de Comparação de Índices da Imagem RGB"
                  FormasWF_RENVOTRA(EnumMinhasJanelasWF.Menu_CompararImagemRGB);
               else if (iID == 127)//"Transformar Pilha RGB em Pilha SGI"
               {
                  strDlgLeg = "Abrir pilha RGB para conversão em SGI...";
                  szs3_JanExecucaoPadraoFim = new CSzs3D("Convertendo a pilha RGB de entrada para SGI...", Text, strMensagemFecharSGI);
                  // IDs 127 and 128 convert in opposite directions: RGB stack to SGI through
                  // ToCFantomaSGI here, and SGI stack to RGB through ToCFantomaRGB below. Each
                  // method is bound to the stack just opened.
                  ProcessaESalvaSGI(szs3_JanExecucaoPadraoFim, AbreECriaRGB(strDlgLeg).ToCFantomaSGI);
               }
               else if (iID == 128)//"Transformar Pilha SGI em Pilha RGB"
               {
                  strDlgLeg = "Abrir pilha SGI para conversão em RGB...";
                  szs3_JanExecucaoPadraoFim = new CSzs3D("Convertendo a pilha SGI para RGB...", Text, strMensagemSaidaRGB);
                  // Unlike ID 127, the stack is opened with AbreECriaSGI, and the result is handed
                  // to the RGB saving helper with the shared RGB closing text.
                  ProcessaESalvaRGB(szs3_JanExecucaoPadraoFim, AbreECriaSGI(strDlgLeg).ToCFantomaRGB);
               }
               else
                  return;
            }
         }
         else if (iID == 150)//"Polimento RGB com Filtro de Média Aritmética"
         {
            strDlgLeg = "Abrir imagem RGB para polimento com filtro de média aritmética...";
            szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem RGB polida...", Text, strMensagemSaidaBMP_RGB);
            szs3_FclfLeg00 = new CSzs3D("Filtro RGB de média aritmética em uma imagem");
            szs3_FclfLabels = new CSzs3D("Largura da Máscara:", "Altura da Máscara:");
            // The default mask is 3 x 3. IDs 150 and 151 differ only in their captions and in the
            // RGB or HSI smoothing method bound to the loaded image.
            szs3_FclfValores = new CSzs3D("3", "3");
            ptr3dLarguras_FclfTextBoxLabel = new Point3D(410, 30, 200);
            ProcessaESalvaBMP(ptr3dLarguras_FclfTextBoxLabel, Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaBMP(strDlgLeg).PolimentoMediaAritmeticaRGB_FclfPt2);
         }
         else if (iID == 151)//"Polimento HSI com Filtro de Média Aritmética"
         {
            strDlgLeg = "Abrir imagem HSI para polimento com filtro de média aritmética...";
            szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem HSI polida...", Text, strMensagemSaidaBMP_RGB);
            szs3_FclfLeg00 = new CSzs3D("Filtro HSI de média aritmética em uma imagem");
            szs3_FclfLabels = new CSzs3D("Largura da Máscara:", "Altura da Máscara:");
            szs3_FclfValores = new CSzs3D("3", "3");
            ptr3dLarguras_FclfTextBoxLabel = new Point3D(410, 30, 200);
            ProcessaESalvaBMP(ptr3dLarguras_FclfTextBoxLabel, Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaBMP(strDlgLeg).PolimentoMediaAritmeticaHSI_FclfPt2);
         }
         else if (iID == 152)//"Obter Laplaciano 3x3 de uma Imagem"
         {
            strDlgLeg = "Abrir imagem para obter a imagem do laplaciano 3x3...";
            szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem de saída...", Text, strMensagemSaidaBMP_RGB);
            szs3_PlhLegJanTab0 = new CSzs3D(Text, "Aceite os coeficientes padrões ou digite novos valores");
            strsNomesColunas_Plh = new string[3] { "A", "B", "C" };
            // The leading false and the mask from Matriz_RENVOTRA select an overload that also
            // takes the column names. The table caption invites accepting or editing the default
            // coefficients. IDs 152 and 153 differ only in the Laplacian method.
            ProcessaESalvaBMP(false, Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(), Matriz_RENVOTRA.MascaraImagemLaplaciano3x3, strsNomesColunas_Plh, AbreECriaBMP(strDlgLeg).Laplaciano3x3_Plh);
         }
         else if (iID == 153)//"Obter Laplaciano sobre as Componentes HSI de uma Imagem"
         {
            strDlgLeg = "Abrir imagem para obter a imagem do laplaciano HSI...";
            szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem de saída...", Text, strMensagemSaidaBMP_RGB);
            szs3_PlhLegJanTab0 = new CSzs3D(Text, "Aceite os coeficientes padrões ou digite novos valores");
            strsNomesColunas_Plh = new string[3] { "A", "B", "C" };
            ProcessaESalvaBMP(false, Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(), Matriz_RENVOTRA.MascaraImagemLaplaciano3x3, strsNomesColunas_Plh, AbreECriaBMP(strDlgLeg).LaplacianoHSI_Plh);
         }
         else if (iID == 175)//"Polimento da Imagem RGB pela Média - Método a Ser Aprimorado"
         {
            strDlgLeg = "Abrir imagem para polimento RGB...";
            szs3_JanExecucaoPadraoFim = new CSzs3D("Realizando o polimento na abordagem RGB...", Text, strMensagemSaidaRGB);
            szs3_FclfLeg00 = new CSzs3D("Dados para o polimento RGB");
            szs3_FclfLabels = new CSzs3D("Nº de Colunas:", "Nº de Linhas:", "Nº de Fatias:");
            szs3_FclfValores = new CSzs3D("3", "3", "3");
            // X is two fifths of the current form width using integer division; for example, a
            // Width of 1003 gives 2006 / 5 = 401. The other two widths are zero.
            ptr3dLarguras_FclfTextBoxLabel = new Point3D(2 * Width / 5, 0, 0);
            ProcessaESalvaRGB(ptr3dLarguras_FclfTextBoxLabel, Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaRGB(strDlgLeg).PolimentoMediaAritmeticaRGB_RGB);
         }
         else if (iID == 176)//"Polimento da Imagem HSI pela Média - Método a Ser Aprimorado"
         {
            strDlgLeg = "Abrir imagem para polimento HSI...";
            szs3_JanExecucaoPadraoFim = new CSzs3D("Realizando o polimento na abordagem HSI...", Text, strMensagemSaidaRGB);
            szs3_FclfLeg00 = new CSzs3D("Dados para o polimento HSI");
            szs3_FclfLabels = new CSzs3D("Nº de Colunas:", "Nº de Linhas:", "Nº de Fatias:");
            // The defaults ask for a 3 x 3 x 3 neighbourhood over columns, rows and slices. IDs
            // 175 and 176 differ only in the RGB or HSI smoothing method.
            szs3_FclfValores = new CSzs3D("3", "3", "3");
            ptr3dLarguras_FclfTextBoxLabel = new Point3D(2 * Width / 5, 0, 0);
            ProcessaESalvaRGB(ptr3dLarguras_FclfTextBoxLabel, Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaRGB(strDlgLeg).PolimentoMediaAritmeticaHSI_RGB);
         }
         else if (iID == 177)//"Melhoria de Nitidez RGB sobre Componentes RGB"
         {
            strDlgLeg = "Abrir pilha RGB para melhorar a nitidez...";
            szs3_JanExecucaoPadraoFim = new CSzs3D("Melhorando a nitidez na abordagem RGB...", Text, strMensagemSaidaRGB);
            szs3_PlhLegJanTab0 = new CSzs3D(Text, "Aceite os coeficientes padrões ou digite novos valores");
            strsNomesColunas_Plh = new string[3] { "A", "B", "C" };
            // Uses the 3x3x3 mask from Matriz_RENVOTRA but keeps the same three column labels as the 2D
            // Laplacian.
            ProcessaESalvaRGB(Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(), Matriz_RENVOTRA.MascaraImagemLaplaciano3x3x3, strsNomesColunas_Plh, AbreECriaRGB(strDlgLeg).Laplaciano3x3x3_RGB_Plh);
         }
         else if (iID == 178)//"Melhoria de Nitidez HSI sobre Componentes RGB"
         {
            strDlgLeg = "Abrir pilha RGB para melhorar a nitidez...";
            szs3_JanExecucaoPadraoFim = new CSzs3D("Melhorando a nitidez na abordagem HSI...", Text, strMensagemSaidaRGB);
            szs3_PlhLegJanTab0 = new CSzs3D(Text, "Aceite os coeficientes padrões ou digite novos valores");
            strsNomesColunas_Plh = new string[3] { "A", "B", "C" };
            // Uses the same mask and column names as ID 177. Only the sharpening method (HSI
            // instead of RGB) and the progress text differ.
            ProcessaESalvaRGB(Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(), Matriz_RENVOTRA.MascaraImagemLaplaciano3x3x3, strsNomesColunas_Plh, AbreECriaRGB(strDlgLeg).Laplaciano3x3x3_HSI_Plh);
         }
         else if (iID == 200)//"Subtração de Imagem Colorida RGB Pixel a Pixel"
         {
            // Dialog order fixes operand order: the first image is the minuend and the second the
            // subtrahend. Choosing the files the other way round changes what
            // CMatematica.SubtracaoRGB computes.
            szs3_Dlg2Abrir0 = new CSzs3D("Abrir a PRIMEIRA Imagem Colorida (Minuendo)...", "Abrir a SEGUNDA Imagem Colorida (Subtraendo)...");
            szs3_JanExecucaoPadraoFim = new CSzs3D("Subtraindo, pixel a pixel, a 2ª imagem da 1ª...", Text, strMensagemSaidaBMP);
            AbreCriaDoisBMPsProcessaESalvaBMP(Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim(), CMatematica.SubtracaoRGB);
         }
         else if (iID == 201)//"Subtração de Imagem Colorida RGB Voxel a Voxel"
            FormasWF_RENVOTRA(EnumMinhasJanelasWF.Menu_SubTransformar);
         else if (iID == 205)//"Subtração de Imagens RGB QVoxel a QVoxel"
         {
            szs3_Dlg2Abrir0 = new CSzs3D("Abrir a PRIMEIRA Pilha de Imagens Coloridas (Minuendo)...", "Abrir a SEGUNDA Pilha de Imagens Coloridas (Subtraendo)...");
            szs3_JanExecucaoPadraoFim = new CSzs3D("Realizando a subtração voxel a voxel...", Text, strMensagemSaidaRGB);
            // Same operand order as ID 200, but both operands are whole RGB stacks, subtracted by
            // CMatematica.SubtracaoRGB_RGB_RGB.
            AbreCriaDoisRGBsProcessaESalvaRGB(Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim(), CMatematica.SubtracaoRGB_RGB_RGB);
         }
         else if (iID == 206)//"Subtração de Pilha de Imagens RGB Pixel a Pixel - Método a Ser Aprimorado"
         {
            szs3_Dlg2Abrir0 = new CSzs3D("Abrir a Pilha de Imagens Coloridas (Minuendos)...", "Abrir a Imagem Colorida (Subtraendo)...");
            szs3_JanExecucaoPadraoFim = new CSzs3D("Realizando a subtração pixel a pixel...", Text, strMensagemSaidaRGB);
            // Mixed operands: the first dialog opens a stack of minuends and the second a single
            // subtrahend image, both passed to CMatematica.SubtracaoRGB_RGB_BMP.
            AbreCriaRGBBMPProcessaESalvaRGB(Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim(), CMatematica.SubtracaoRGB_RGB_BMP);
         }
         else if (iID >= 210 && iID <= 213)
         {
            // Enum.Parse accepts a numeric string, so IDs 210 to 213 become values 0 to 3. For
            // example, ID 212 gives the text "2", which parses to the value 2. A number with no
            // named member still parses without an exception.
            EnumSegmentacaoImagensColoridas enumSegmentacaoCores = (EnumSegmentacaoImagensColoridas)Enum.Parse(typeof(EnumSegmentacaoImagensColoridas), (iID - 210).ToString());
            FormasWF_RENVOTRA(EnumMinhasJanelasWF.Menu_SegmentacaoCores, enumSegmentacaoCores);
         }
         else if (iID >= 215 && iID <= 219)
         {
            // IDs 215 to 218 ask for the slice used to sample pixels, and ID 219 asks for the
            // slice that gives the ROI rectangle. The slice label is zero-based and defaults to 0.
            string szLegendaTextBoxLabel = (iID < 219) ? "Rótulo da Fatia Usada para Obter a Amostra de Pixels (Indexado de 0):" : "Rótulo da Fatia Usada para Obter o Retângulo das ROIs (Indexado de 0):";
            szs3_FclfLegLabelValor = new CSzs3D(Text, szLegendaTextBoxLabel, "0");
            ptr3dLarguras_FclfTextBoxLabel = new Point3D(600, 30, 400);
            // Same numeric parse as above but with offset 215, so IDs 215 to 218 reuse the values
            // of IDs 210 to 213 and ID 219 gives 4. The extra widths and label are what
            // distinguish this call.
            EnumSegmentacaoImagensColoridas enumSegmentacaoCores = (EnumSegmentacaoImagensColoridas)Enum.Parse(typeof(EnumSegmentacaoImagensColoridas), (iID - 215).ToString());
            FormasWF_RENVOTRA(EnumMinhasJanelasWF.Menu_SegmentacaoCores, enumSegmentacaoCores, ptr3dLarguras_FclfTextBoxLabel, szs3_FclfLegLabelValor);
         }
         else if (iID >= 220 && iID <= 223)//"Detecção de Fronteiras de Imagens RGB Através de Gradiente de Sobel"
         {
            // Offset 220 maps IDs 220 to 223 onto values 0 to 3 of
            // EnumDeteccaoFronteirasImagensColoridas.
            EnumDeteccaoFronteirasImagensColoridas enumDeteccaoFronteiras = (EnumDeteccaoFronteirasImagensColoridas)Enum.Parse(typeof(EnumDeteccaoFronteirasImagensColoridas), (iID - 220).ToString());

            strDlgLeg = "Abrir imagem para destacar suas fronteiras...";
            szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem com as fronteiras destacadas...", Text, "A imagem com fronteiras destacas foi criada.\nDeseja salvá-la?");
            // The chosen enum value travels with GradienteSobelRGB bound to the loaded image, so
            // all four menu entries share one Sobel routine and differ only in that value.
            ProcessaESalvaBMP(true, enumDeteccaoFronteiras, szs3_JanExecucaoPadraoFim, AbreECriaBMP(strDlgLeg).GradienteSobelRGB);
         }
         else if (iID == 500)
            FormasWF_RENVOTRA(EnumMinhasJanelasWF.Menu_TestesUsuario);
      }
   }
}
