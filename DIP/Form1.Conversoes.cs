/*
 * Runs the conversion menu of the main form: an integer code taken from the clicked menu item
 * selects one job among image, DICOM, SGI, SID, RAW, BIN, TXT and OBJ conversions and polishing
 * filters. Each branch fills form-level CSzs3D or CSzs4D holders, and for some jobs an ArrayList
 * table with column names, with dialog captions, progress text, the closing prompt and editable
 * defaults. It then calls one Abre... routine, passing those holders directly or through a
 * Vtszs3_... helper whose name lists them, and in most branches a method for that routine to
 * apply. Codes are tested by range: below 100, 100 to 199, then 200 and 201 alone. The holders are
 * shared fields, not locals, so each click overwrites what the previous one left, and any
 * exception ends in a message box.
 */
namespace DIP
{
  using QualaLor;

  using System;
  using System.Collections;
  using System.Windows.Forms;

  public partial class Form1 : CForm
  {
    /// <summary>
    /// Handler for every conversion menu item; one click runs at most one branch. Codes that match
    /// no test fall through to the end with no dialog at all. Examples are 15 to 99, 120 to 149,
    /// 153 to 159, 161 to 199, and anything above 201.
    /// </summary>
    private void MenuItemConversoes_Click(object sender, EventArgs e)
    {
      // The whole dispatch runs inside this try, including the dialogs opened while call arguments
      // are evaluated. An exception in any branch ends that job and is reported by the catch at
      // the bottom, instead of leaving the event handler.
      try
      {
        //Selecionar a tarefa.
        int iOpcao = this.MensageiroMenuItemWF(sender);
        // The first range holds the single-image conversions, the DICOM options and the polishing
        // filters. Negative codes also land here and, passing none of the tests for 0 to 6, reach
        // the DICOM branch.
        if (iOpcao < 100)
        {
          //Converter imagem em padrão .NET em BMP.
          if (iOpcao == 0)
          {
            // Option 0 uses the CSzs4D holder with only two strings: the open-dialog caption and
            // the closing save question.
            szs4_DlgLegJanExecucaoPadraoFim = new CSzs4D("Abrir a imagem a ser convertida em PNG padrão .NET...",
              @"A imagem de entrada foi convertida em PNG padrão .NET." + "\n" + @"Deseja salvá-la?");
            // No conversion method is passed here; the routine receives only the caption holder.
            this.AbreCriaConverteESalvaBMP(szs4_DlgLegJanExecucaoPadraoFim);
          }
          //Converter imagem em padrão .NET em binária.
          else if (iOpcao == 1)
          {
            // strDlgLeg is form state, not a local, so this caption stays on the form until
            // another branch reassigns it. AbreECriaBMP reads it while the arguments of
            // ProcessaESalvaBMP are being evaluated, so it has already returned before
            // ProcessaESalvaBMP starts. ConversaoImagemMonocromatica is bound to the instance it
            // returned, and a null result would make that delegate creation throw into the catch
            // below.
            strDlgLeg = @"Abrir a imagem a ser transformada em monocromática";
            // The three strings are the in-progress message, the form's current Text and the
            // closing question. That order recurs in the other three-string progress holders of
            // this handler.
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Convertendo a imagem de entrada em monocromática...",
              Text,
              @"A imagem de entrada foi convertida em monocromática." + "\n" + @"Deseja salvá-la?");
            //Converter imagem em padrão .NET em monocromática.
            this.ProcessaESalvaBMP(szs3_JanExecucaoPadraoFim,
              this.AbreECriaBMP(strDlgLeg).ConversaoImagemMonocromatica);
          }
          //Converter imagem em padrão .NET em colorida com falsa cor.
          else if (iOpcao == 2)
          {
            // Same flow as option 1: AbreECriaBMP runs first, and the pseudocolor method of the
            // object it returns becomes the conversion.
            strDlgLeg = @"Abrir a imagem a ser transformada em pseudocolorida..";
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Convertendo a imagem de entrada em pseudocolorida...",
              Text,
              @"A imagem pseudocolorida foi criada." + "\n" + @"Deseja salvá-la?");
            //Converter imagem em padrão .NET em pseudocolorida.
            this.ProcessaESalvaBMP(szs3_JanExecucaoPadraoFim,
              this.AbreECriaBMP(strDlgLeg).CriaEProcessaBMP_PseudoColorida);
          }
          //Criar e Converter imagem SGI em imagem.
          else if (iOpcao == 3)
          {
            // For SGI stacks, this caption feeds AbreECriaSGI, and ToCBitmap_Fclf on the stack it
            // returns becomes the conversion.
            strDlgLeg = @"Abrir a pilha SGI de imagens segmentadas...";
            // The closing text is the shared strMensagemSaidaBMP field rather than a literal.
            // Options 3, 4, 7 and 8 therefore show the same final prompt.
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Obtendo a fatia solicitada...",
              Text,
              this.strMensagemSaidaBMP);
            //Converter pilha SGI em imagem segmentada.
            szs3_FclfLegLabelValor = new CSzs3D(@"Conversão de uma Fatia de uma Pilha SGI em uma Imagem",
              @"Posição da Fatia na Pilha (Indexada de 0):",
              @"0");
            // Arguments are evaluated left to right. The Vtszs3_ helper runs first, after both
            // holders above are assigned, and only then does AbreECriaSGI run and hand back the
            // stack. The slice position is pre-filled with "0", the first slice under the
            // zero-based index named by its label.
            this.ProcessaESalvaBMP(EnumVisualBMP.Segmentado,
              this.Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(),
              this.AbreECriaSGI(strDlgLeg).ToCBitmap_Fclf);
          }
          //Criar e Converter imagem SGI em imagem.
          else if (iOpcao == 4)
          {
            strDlgLeg = @"Abrir a pilha SGI de imagens monocromáticas...";
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Obtendo a fatia solicitada...",
              Text,
              this.strMensagemSaidaBMP);
            //Converter pilha SGI em imagem monocromática.
            szs3_FclfLegLabelValor = new CSzs3D(@"Conversão de uma Fatia de uma Pilha SGI em uma Imagem",
              @"Posição da Fatia na Pilha (Indexada de 0):",
              @"0");
            // Same sequence as option 3. It differs only in its captions and in passing
            // EnumVisualBMP.Monocromatico instead of Segmentado.
            this.ProcessaESalvaBMP(EnumVisualBMP.Monocromatico,
              this.Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(),
              this.AbreECriaSGI(strDlgLeg).ToCBitmap_Fclf);
          }
          //Formas de processar campo elétrico assumindo polarização plana gerada a partir de um segmentado.
          else if (iOpcao == 5)
          {
            // Option 5 opens another window through FormasWF_RENVOTRA and sets none of the holders
            // used by the conversion branches.
            this.FormasWF_RENVOTRA(EnumMinhasJanelasWF.CampoEletricoSobPolarizacaoPlanaTMGeradaApartirDeSegmentado);
          }
          //Criar imagem a partir de arquivo TXT com a sequência de valores 0s e 1s.
          else if (iOpcao == 6)
          {
            // Option 6 fills four holders: the open caption with the input-window title, the
            // progress holder, the field labels and their defaults. Labels and defaults line up by
            // position, so "158" sits under "Colunas:" and "453" under "Linhas". Reordering one
            // holder without the other swaps the pre-filled dimensions.
            szs3_DlgLegFclfLeg0 = new CSzs3D(@"Abrir o Arquivo TXT...",
              @"Dimensões da Matriz de Entrada");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Convertendo a matriz em imagem...",
              Text,
              @"A matriz contida no TXT foi convertida em imagem." + "\n" + @"Deseja salvá-la?");
            szs3_FclfLabels = new CSzs3D(@"Colunas:",
              @"Linhas");
            szs3_FclfValores = new CSzs3D(@"158",
              @"453");
            // CriaProcessaBMP_Fclf is an instance method of this form wrapped in an
            // fdToCBmp_FclfStr delegate. The routine, not this handler, decides when it runs and
            // with which values.
            this.AbreTXTCriaProcessaESalvaBMP(this.Vtszs3_JanExecucaoPadraoFim_DlgLegFclfLeg0_FclfLabels_FclfValores(),
              new fdToCBmp_FclfStr(this.CriaProcessaBMP_Fclf));
          }
          //Transforma um arquivo DICOM em imagem PNG.
          else if (iOpcao <= 8)
          {
            // 7 (Kugle, 2012) selects DICOM_Kugle2012. Every other value reaching this branch, 8
            // (Harsha et al., 2013) included, selects DICOM_AmarnathEtAl2013.
            EnumImplementacaoDICOM enumImplementacaoDICOM = (iOpcao == 7) ? EnumImplementacaoDICOM.DICOM_Kugle2012 :
                                                                       EnumImplementacaoDICOM.DICOM_AmarnathEtAl2013;
            // Options 7 and 8 share these strings and differ only in the implementation chosen
            // just above. The four strings are the open caption, progress text, the form's Text
            // and the shared closing prompt.
            szs4_PlhLegJanExecucaoPadraoFim = new CSzs4D(@"Abrir o arquivo DICOM a ser convertido em imagem PNG...",
              @"Convertendo o arquivo DICOM em imagem PNG...",
              Text,
              this.strMensagemSaidaBMP);
            // CBitmap.ToCBitmap_DICOM is static, so the delegate has no target object and depends
            // on nothing built in this branch.
            this.AbreDICOMCriaProcessaESalvaBMP(enumImplementacaoDICOM,
              szs4_PlhLegJanExecucaoPadraoFim,
              CBitmap.ToCBitmap_DICOM);
          }
          //Transforma M arquivos DICOM em imagens JPEG.
          else if (iOpcao == 9)
          {
            // Batch DICOM conversion: the dialog caption asks the user to pick just one of the M
            // files.
            szs3_DlgLeg00 = new CSzs3D("Selecione um dos M arquivos DICOM...");
            // The closing question asks whether to close the program, not whether to save. The
            // message states that the JPEG outputs were already written into the input folder.
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Convertendo M arquivos DICOM em imagens JPEG...",
              this.Text,
              @"Os M arquivos DICOM foram convertidos em M imagens JPEG," + "\n" + @"salvas na mesma pasta de entrada." + "\n" +
              @"Deseja fechar o programa?");
            // The helper's name lists the two holders assigned just above. ToCBitmap_DLGDICOMs is
            // a static method wrapped in fdToVoid_CForm2Str.
            this.AbreDICOMsCriaProcessaESalvaBMPs(this.Vtszs3_DlgLeg00_JanExecucaoPadraoFim(),
              new fdToVoid_CForm2Str(CBitmap.ToCBitmap_DLGDICOMs));
          }
          //Junta M imagens monocromáticas (Fundo sempre = 0) de mesma dimensão ladrilhadamente, gerando uma imagem maior.
          else if (iOpcao == 10)
          {
            // Option 10 joins M monochrome images of the same size, with background id 0, into one
            // tiled image. The input title comes second in this holder.
            szs3_DlgLegFclfLeg0 = new CSzs3D(@"Selecione as Imagens Monocromáticas Usadas com Ladrilhos (IdFundo = 0)...",
              @"Dados para junção M imagens de mesma dimensão");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Juntando M imagens de mesma dimensão em uma imagem ladrilhada",
              Text,
              @"A imagem ladrilhada foi salva." + "\n" + @"na mesma pasta das imagens de entrada." + "\n" + @"Deseja fechar o programa?");
            szs3_FclfLabels = new CSzs3D(@"Dimensões de Saída (Largura, Altura):",
              @"Nome Base do Arquivo de Saída:");
            // Each default is one string. "1500 1000" packs output width and height separated by a
            // space, as its label asks, and the output base name defaults to ImagemLadrilhada.
            szs3_FclfValores = new CSzs3D(@"1500 1000",
              @"ImagemLadrilhada");
            // EnumVisualBMP.Monocromatico travels beside the holders rather than inside them.
            // CriaESalvaImagemLadrilhadaModa_Fclf is bound to this form and invoked by the
            // routine.
            this.AbreCriaBMPsProcessaESalvaBMP(EnumVisualBMP.Monocromatico,
              this.Vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores(),
              new fdToVoid_EnumVisualFclfArray1DStr(this.CriaESalvaImagemLadrilhadaModa_Fclf));
          }
          //Polimento na imagem de entrada.
          else if (iOpcao <= 12)
          {
            // Options 11 and 12 share one branch: 11 selects the mode filter and 12 the mean.
            // Worked case: iOpcao = 12 fails the tests for 0 through 10, passes iOpcao <= 12, and
            // gets EnumMedidasTendencia.Média with the mean title below.
            EnumMedidasTendencia emt = (iOpcao == 11) ? EnumMedidasTendencia.Moda : EnumMedidasTendencia.Média;
            // The title chosen here becomes the second string of szs3_DlgLegFclfLeg0, the input
            // window's heading.
            string strTituloJanela = (iOpcao == 11) ? @"Polimento com Filtro de Moda na Imagem de Entrada" : @"Polimento com Filtro de Média na Imagem de Entrada";

            szs3_DlgLegFclfLeg0 = new CSzs3D(@"Selecione a Imagem Ladrilhada Monocromática e Binária com IdFundo = 0...",
              strTituloJanela);
            // The first string of this holder repeats the selection caption instead of an
            // in-progress message.
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Selecione a Imagem Ladrilhada Monocromática e Binária com IdFundo = 0...",
              Text,
              @"A imagem polida e ajustada foi salva na mesma pasta da imagem de entrada." + "\n" + @"Deseja fechar o programa?");
            szs3_FclfLabels = new CSzs3D(@"Dados do Filtro (Largura, Altura, Nº de Repetições (> 1)):",
              @"Nome Base do Arquivo de Saída:");
            // "5 5 5" packs filter width, height and repetition count into one field. Its label
            // asks for more than one repetition, and the default of 5 meets that.
            szs3_FclfValores = new CSzs3D(@"5 5 5",
              @"ImagemPolida");
            // The two enums travel apart from the holders. EnumVisualBMP gives the visual mode and
            // emt the statistic picked above.
            this.AbreCriaProcessaESalvaBMP(EnumVisualBMP.Monocromatico,
              emt,
              this.Vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores(),
              new fdToVoid_2EnumVisualFclfStr(this.CriaProcessaESalvaBMP_ImagemBinariaPolidaEstatistica_Fclf));
          }
          //Polimento na pilha 3D.
          else if (iOpcao <= 14)
          {
            // Options 13 and 14 apply the same choice to a set of images. Here the iOpcao == 13
            // test is written out again in the call below rather than kept in a local, as options
            // 11 and 12 do. Worked case: 13 gives the mode title and Moda, and 14 gives the mean
            // title and Média.
            szs3_DlgLegFclfLeg0 = new CSzs3D(@"Selecione as Imagens Ladrilhadas Monocromáticas e Binárias com IdFundo = 0...",
              (iOpcao == 13) ? @"Polimento com Filtro de Moda 3D nas Imagens de Entrada" : @"Polimento com Filtro de Média 3D nas Imagens de Entrada");
            // Only one string, the closing question, is given to this holder, where the other
            // progress holders receive three.
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"As imagens polidas e ajustadas foram salvas na mesma pasta da imagem de entrada." + "\n" + @"Deseja fechar o programa?");
            szs3_FclfLabels = new CSzs3D(@"Dados do Filtro (Colunas, Linhas, Fatias):",
              @"Nome Base dos Arquivos de Saída:");
            // "3 3 3" gives a neighbourhood of 3 columns by 3 rows by 3 slices. The default output
            // base name is CalotaModa_FV for both options.
            szs3_FclfValores = new CSzs3D(@"3 3 3",
              @"CalotaModa_FV");
            this.AbreCriaBMPsProcessaESalvaBMPs(EnumVisualBMP.Monocromatico,
              (iOpcao == 13) ? EnumMedidasTendencia.Moda : EnumMedidasTendencia.Média,
              this.Vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores(),
              new fdToVoid_2EnumVisualFclfArray1DStr(this.CriaESalvaImagensBinariasPolidasEstatistica_Fclf));
          }
        }
        //Arquivos DICOM - parte 02.
        else if (iOpcao < 200)
        {
          //Pega arquivos BMP/PNG/JPEG/TIFF e gera arquivo SGI para visualização do software "Fantomas".
          if (iOpcao == 100)
          {
            // Option 100 stacks the selected image files into an SGI file. The fourth string is
            // the shared strMensagemFecharSGI prompt, which options 101, 106 and 118 also use.
            szs4_DlgLegJanExecucaoPadraoFim = new CSzs4D("Selecionar os arquivos de imagem...",
              "As imagens estão sendo empilhadas...",
              Text,
              strMensagemFecharSGI);
            //Criar e converter pilha de imagens em arquivo SGI.
            this.AbreCriaBMPsProcessaESalvaSGI(szs4_DlgLegJanExecucaoPadraoFim,
              CFantomaSGI.ToCFantomaSGI);
          }
          //Pegar arquivos PNG/BMP/JPEG/TIFF com dimensões diferentes e gera arquivo SGI para visualização no software "Fantomas".
          else if (iOpcao == 101)
          {
            // Option 101 accepts inputs of different sizes, so it asks for a background id and a
            // common output size.
            szs3_DlgLegFclfLeg0 = new CSzs3D(@"Selecionar os arquivos de imagem com dimensões diferentes...",
              @"Id do Fundo e Dimensões das Imagens de Saída");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"As imagens com dimensões diferentes estão sendo empilhadas...",
              Text,
              strMensagemFecharSGI);
            szs3_FclfLabels = new CSzs3D(@"Id do Fundo:",
              @"Colunas:",
              @"Linhas:");
            // Defaults are background id 0 and 128 columns by 128 rows. They are given as three
            // separate fields here, not one space-separated string.
            szs3_FclfValores = new CSzs3D(@"0",
              @"128",
              @"128");
            this.AbreBMPsProcessaCriaESalvaSGI(Vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores(),
              CFantomaSGI.ToCFantomaSGI_Fclf);
          }
          //Obtém a imagem das trabéculas 3D.
          else if (iOpcao == 102)
          {
            // Option 102 needs two inputs and one output: one of the N type-A images, one of the M
            // type-B images (N at least M) and a save name used only as a base.
            szs3_Dlg2Abrir1Salvar = new CSzs3D(@"Selecionar e abrir uma das N (a quantidade maior ou igual a M) imagens do tipo A (ex. MASH)...",
              @"Selecionar e abrir uma das M imagens do tipo B (ex. FV)...",
              @"Salvar Imagens de Saída (Apenas o Nome Base) Como...");
            // The {0} in the closing message is a composite-format placeholder left unformatted
            // here. As written it is literal text until something passes it through string.Format.
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Obtendo as imagens de saída por intercepção, pixel a pixel...",
              Text,
              @"As imagens das trabéculas foram salvas na pasta" +
              "\n" + @"{0}" + "\n" +
              @"Deseja fechar o programa?");
            // The marrow tissue id in the output defaults to "3".
            szs3_FclfLegLabelValor = new CSzs3D(@"Identificador do Tecido Medular na Saída",
              @"Id para Medula Óssea:",
              @"3");
            this.AbreDoisBMPsCriaProcessaESalvaBMPs(Vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor(),
              this.CriaProcessaESalvaTrabeculasBMPs_Fclf);
          }
          //Converte N arquivos com imagens png/bmp/jpeg/tif de entrada em M imagens de saída.
          else if (iOpcao == 103)
          {
            // Option 103 turns N input images into a chosen number M of output images, named from
            // a base name.
            szs3_DlgLegFclfLeg0 = new CSzs3D(@"Abrir N arquivos de imagem...",
              @"Nome-base e quantidade de arquivos de saída");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Obtendo as imagens de saída...",
              Text,
              @"{0} arquivos JPG foram salvos" + "\n" + @"Deseja FECHAR O PROGRAMA?");
            szs3_FclfLabels = new CSzs3D(@"Nome-Base de Saída:",
              "M:");
            // M defaults to "2700", given as text like every other field value. The base name
            // defaults to ImagemSaida.
            szs3_FclfValores = new CSzs3D(@"ImagemSaida",
              "2700");
            this.AbreCriaProcessaESalvaBMPs(Vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores(),
              this.CriaProcessaESalvaBMPs_Fclf);
          }
          //Converte TXT em SGI.
          else if (iOpcao == 104)
          {
            // Unlike option 6, which turns one TXT into one image, this branch asks for one of
            // several TXT files and stacks the resulting matrices into SGI. Both matrix dimensions
            // default to 256.
            szs3_DlgLegFclfLeg0 = new CSzs3D(@"Abrir um dos Arquivos TXT...",
              @"Dimensões das Matrizes de Entrada");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Convertendo as matrizes em imagem e criando a pilha SGI...",
              Text,
              @"As matrizes foram convertidas e empilhadas." +
              "\n" +
              @"Deseja salvar a pilha SGI?");
            szs3_FclfLabels = new CSzs3D(@"Colunas:",
              @"Linhas");
            szs3_FclfValores = new CSzs3D(@"256",
              @"256");
            this.AbreTXTsCriaProcessaESalvaSGI(Vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores(),
              this.CriaEProcessaTXTSGI_Fclf);
          }
          //Converte Harsha et al. DICOM em SGI.
          else if (iOpcao == 105)
          {
            // The conversion is the static CFantomaSGI method named for Harsha et al., and no
            // EnumImplementacaoDICOM choice is passed here.
            szs4_DlgLegJanExecucaoPadraoFim = new CSzs4D(@"Abrir um dos Arquivos DICOM...",
              @"Convertendo os arquivos DICOM em imagens e criando a pilha SGI...",
              Text,
              @"As imagens foram criadas e empilhadas." +
              "\n" +
              @"Deseja salvar a pilha SGI?");
            this.AbreDICOMsCriaProcessaESalvaSGI(szs4_DlgLegJanExecucaoPadraoFim,
              CFantomaSGI.ToCFantoma_DICOM_HarshaEtAl2013);
          }
          //Converte arquivo RAW (DAT) de 8 bits em SGI.
          else if (iOpcao == 106)
          {
            // Option 106 reads an 8-bit RAW (DAT) file whose dimensions are not asked for by
            // dialog, so they come from the three fields below.
            szs3_DlgLegFclfLeg0 = new CSzs3D(@"Abrir um arquivo RAW (DAT) de 8 bits...",
              @"Converter um arquivo RAW (DAT) de 8 bits em SGI");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Convertendo um arquivo RAW (DAT) para SGI...",
              Text,
              this.strMensagemFecharSGI);
            szs3_FclfLabels = new CSzs3D(@"Colunas:",
              @"Linhas:",
              @"Fatias:");
            // The defaults describe 256 × 256 × 225 = 14,745,600 voxels. They must agree with the
            // file the user picks.
            szs3_FclfValores = new CSzs3D(@"256",
              @"256",
              @"225");
            this.AbreRAWConverteESalvaSGI(Vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores(),
              this.CriaEProcessaRAWSGI_Fclf);
          }
          //Converte SGI em RAW (EGSnrc).
          else if (iOpcao == 107)
          {
            // Options 107 to 110 share one pattern: an open caption and a save caption, a progress
            // holder, and a routine named for the two formats. No conversion method is passed from
            // this handler.
            szs3_Dlg1Abrir1Salvar0 = new CSzs3D(@"Abrir uma pilha SGI para converter em RAW...",
              @"Salvar pilha RAW de imagens Como...");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Convertendo um arquivo SGI para RAW...",
              Text,
              @"O arquivo RAW (DAT) foi salvo." +
              "\n" +
              @"Deseja fechar o programa?");
            this.AbreSGIConverteESalvaRAW(Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim());
          }
          //Converte SGI em BIN (EGSnrc).
          else if (iOpcao == 108)
          {
            szs3_Dlg1Abrir1Salvar0 = new CSzs3D(@"Abrir uma pilha SGI para converter em BIN...",
              @"Salvar pilha BIN (0 e 255) como...");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Convertendo um arquivo SGI para BIN...",
              Text,
              @"O arquivo BIN foi salvo." +
              "\n" +
              @"Deseja fechar o programa?");
            this.AbreSGIConverteESalvaBIN(Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim());
          }
          //Converte BIN em SGI (0 e 255).
          else if (iOpcao == 109)
          {
            // The ids 0 and 255 in these captions are the two values the output SGI stack is
            // described as holding, here and in option 110.
            szs3_Dlg1Abrir1Salvar0 = new CSzs3D(@"Abrir uma pilha BIN para converter em SGI com os ids 0 e 255...",
              @"Salvar pilha SGI (0 e 255) como...");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Convertendo um arquivo BIN para SGI com os ids 0 e 255...",
              Text,
              @"O arquivo SGI com os ids 0 e 255 foi salvo." +
              "\n" +
              @"Deseja fechar o programa?");
            this.AbreBINConverteESalvaSGI(Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim());
          }
          //Converte SGI em SGI (0 e 255).
          else if (iOpcao == 110)
          {
            szs3_Dlg1Abrir1Salvar0 = new CSzs3D(@"Abrir uma pilha SGI para converter em SGI com os ids 0 e 255...",
              @"Salvar pilha SGI (0 e 255) como...");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Convertendo um arquivo SGI para SGI com os ids 0 e 255...",
              Text,
              @"O arquivo SGI com os ids 0 e 255 foi salvo." +
              "\n" +
              @"Deseja fechar o programa?");
            this.AbreSGIConverteESalvaSGI_0_255(Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim());
          }
          //Converte pilha SGI em PNG.
          else if (iOpcao == 111)
          {
            // Options 111 and 114 differ only in captions and in the EnumVisualBMP value,
            // Segmentado here and Monocromatico there. Both pass CriaProcessaESalvaBMPs as the
            // method to run.
            szs4_DlgLegJanExecucaoPadraoFim = new CSzs4D(@"Abrir uma pilha SGI de imagens segmentadas...",
              @"Salvando as N imagens transversais que compõem a pilha SGI de entrada...",
              Text,
              @"As imagens transversais foram salvas na mesma pasta da pilha SGI." +
              "\n" +
              @"Deseja fechar o programa?");
            //Criar e processar e salvar arquivo SGI em imagem.
            this.AbreCriaSGIProcessaESalvaBMPs(EnumVisualBMP.Segmentado,
              szs4_DlgLegJanExecucaoPadraoFim,
              this.CriaProcessaESalvaBMPs);
          }
          //Converte M pilhas SGI segmentadas em suas imagens transversais.
          else if (iOpcao == 112)
          {
            // Options 112 and 115 convert several stacks at once. They differ only in captions and
            // in the EnumVisualBMP value, and the base name defaults to "Cranio".
            szs3_DlgLeg00 = new CSzs3D(@"Selecionar as M pilhas SGI de imagens segmentadas...");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Obtendo as imagens transversais das M pilhas SGI...",
              Text,
              @"As imagens JPEG foram salvas na mesma pasta das pilhas SGI." +
              "\n" + @"Deseja fechar o programa?");
            szs3_FclfLegLabelValor = new CSzs3D(@"Conversão de M pilhas SGI em suas imagens transversais",
              @"Nome Base do Arquivo de Saída:",
              "Cranio");
            this.AbreCriaSGIsProcessaESalvaBMPs(EnumVisualBMP.Segmentado,
              this.Vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor(),
              this.CriaSGIsProcessaESalvaBMPs_Fclf);
          }
          //Converte uma pilha SGI em uma imagem ladrilhada.
          else if (iOpcao == 113)
          {
            // Options 113 and 116 build tiled images from stacks, differing in captions and
            // EnumVisualBMP. The closing message again carries an unformatted {0}.
            szs3_DlgLegFclfLeg0 = new CSzs3D(@"Abrir uma das M pilhas SGI de imagens para formar N imagens ladrilhadas...",
              @"Conversão de M pilhas SGI em N imagens de ladrilhos");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Obtendo as N imagens ladrilhadas...",
              Text,
              "As {0} imagens ladrilhadas foram salvas na mesma pasta das pilhas SGI." + "\n" +
              @"Deseja fechar o programa?");
            szs3_FclfLabels = new CSzs3D(@"Dimensões de Saída (Colunas, Linhas, Fatias):",
              @"Nome Base do Arquivo de Saída:");
            // "2080 2780 2700" packs output columns, rows and slices into one field. The base name
            // defaults to "Cranio".
            szs3_FclfValores = new CSzs3D(@"2080 2780 2700",
              "Cranio");
            this.AbreCriaSGIsProcessaESalvaLadrilhosBMPs(EnumVisualBMP.Segmentado,
              this.Vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores(),
              this.CriaSGIsProcessaESalvaLadrilhosBMPs_Fclf);
          }
          //Converte pilha SGI de imagens com idFundo diferente de 0 em PNG.
          else if (iOpcao == 114)
          {
            szs4_DlgLegJanExecucaoPadraoFim = new CSzs4D(@"Abrir uma pilha SGI de imagens monocromáticas...",
              @"Salvando as N imagens transversais que compõem a pilha SGI de entrada...",
              Text,
              @"As imagens transversais foram salvas na mesma pasta da pilha SGI." +
              "\n" +
              @"Deseja fechar o programa?");
            //Criar e processar e salvar arquivo SGI em imagem.
            this.AbreCriaSGIProcessaESalvaBMPs(EnumVisualBMP.Monocromatico,
              szs4_DlgLegJanExecucaoPadraoFim,
              this.CriaProcessaESalvaBMPs);
          }
          //Converte M pilhas SGI de imagens monocromáticas em suas imagens transversais.
          else if (iOpcao == 115)
          {
            szs3_DlgLeg00 = new CSzs3D(@"Selecionar as M Pilhas SGI de Imagens não segmentadas...");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Obtendo as imagens transversais das M pilhas SGI...",
              Text,
              @"As imagens JPEG foram salvas na mesma pasta das pilhas SGI." +
              "\n" + @"Deseja fechar o programa?");
            szs3_FclfLegLabelValor = new CSzs3D(@"Conversão de M Pilhas SGI em suas Imagens Transversais",
              @"Nome Base do Arquivo de Saída:",
              "Cranio");
            this.AbreCriaSGIsProcessaESalvaBMPs(EnumVisualBMP.Monocromatico,
              this.Vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor(),
              this.CriaSGIsProcessaESalvaBMPs_Fclf);
          }
          //Converte pilha SGI de imagens com idFundo diferente de 0 em imagem ladrilhada.
          else if (iOpcao == 116)
          {
            szs3_DlgLegFclfLeg0 = new CSzs3D(@"Abrir uma das M pilhas SGI de imagens monocromáticas para formar N imagens ladrilhadas...",
              @"Conversão de M pilhas SGI em N imagens de ladrilhos");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Obtendo as N imagens ladrilhadas...",
              Text,
              "As {0} imagens ladrilhadas foram salvas na mesma pasta das pilhas SGI." + "\n" +
              @"Deseja fechar o programa?");
            szs3_FclfLabels = new CSzs3D(@"Dimensões de Saída (Colunas, Linhas, Fatias):",
              @"Nome Base do Arquivo de Saída:");
            szs3_FclfValores = new CSzs3D(@"2080 2780 2700",
              "Cranio");
            this.AbreCriaSGIsProcessaESalvaLadrilhosBMPs(EnumVisualBMP.Monocromatico,
              this.Vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores(),
              this.CriaSGIsProcessaESalvaLadrilhosBMPs_Fclf);
          }
          //Converte uma pilha SGI (idFundo = 0) em SID.
          else if (iOpcao == 117)
          {
            // Option 117 converts an SGI stack whose background id is 0 into SID. Option 118 below
            // runs the reverse, with the shared strMensagemFecharSGI prompt.
            szs4_DlgLegJanExecucaoPadraoFim = new CSzs4D(@"Abrir uma pilha SGI (idFundo = 0) para converter em pilha SID...",
              @"Convertendo a pilha SGI em SID...",
              Text,
              @"A pilha SID foi criada." + "\n" + @"Deseja fechar salvá-la?");
            this.AbreCriaSGIProcessaESalvaSID(szs4_DlgLegJanExecucaoPadraoFim);
          }
          //Converte uma pilha SID em SGI.
          else if (iOpcao == 118)
          {
            szs4_DlgLegJanExecucaoPadraoFim = new CSzs4D(@"Abrir uma pilha SID (idFundo = 0) para converter em pilha SGI...",
              @"Convertendo a pilha SID em SGI...",
              Text,
              this.strMensagemFecharSGI);
            this.AbreCriaSIDProcessaESalvaSGI(szs4_DlgLegJanExecucaoPadraoFim);
          }
          //Converte uma pilha SGI em Data (EGSnrc).
          else if (iOpcao == 119)
          {
            // Option 119 writes a *.data file, and its closing message holds a {0} for the folder,
            // left unformatted here.
            szs4_DlgLegJanExecucaoPadraoFim = new CSzs4D(@"Abrir uma pilha SGI para converter em Data (EGSnrc)...",
              @"Convertendo a pilha SGI em um arquivo *.data para o EGSnrc...",
              Text,
              @"O arquivo *.data foi salvo na pasta" +
              "\n" +
              @"{0}." +
              "\n" +
              @"Deseja fechar o programa?");
            this.AbreCriaSGIProcessaESalvaDataParaEGSnrc(szs4_DlgLegJanExecucaoPadraoFim);
          }
          //Converte coordenadas do arquivo TXT de entrada em SGI.
          else if (iOpcao == 150)
          {
            // Options 150 to 152 share AbreTXTCriaProcessaESalvaSGI and differ in their parameter
            // table and conversion method. Each table is an ArrayList of CLinhaWF rows, with a
            // label first and then one default per remaining column.
            szs3_Dlg1Abrir1Salvar0 = new CSzs3D(@"Abrir o arquivo TXT contendo o meta-fantoma para voxelização...",
              @"Salvar arquivo SGI voxelizado como...");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Convertendo o meta-fantoma TXT em SGI...",
              Text,
              @"O meta-fantoma TXT foi convertido em SGI em {0} horas." +
              "\n" +
              @"Deseja fechar o aplicativo?");
            szs3_PlhLegJanTab0 = new CSzs3D(@"Conversão de TXT para SGI sem deformação",
              @"Dados adicionais");
            // listaEntrada_Plh is a non-generic ArrayList field, so its rows are stored as object
            // and must be cast back to CLinhaWF when read. The rows give the maximum SGI
            // dimension, "1354", and the key strings for models ("objeto"), vertices ("v") and
            // faces ("f").
            listaEntrada_Plh = new ArrayList()
              {
                new CLinhaWF("Dimensão Máxima para o SGI (pixel):",
                "1354"),
                new CLinhaWF("String-Chave para Modelos (Órgãos):",
                "objeto"),
                new CLinhaWF("String-Chave para Vértices:",
                "v"),
                new CLinhaWF("String-Chave Faces:",
                "f"),
              };
            // Two column names go with rows that each carry a label and one value. In every table
            // built in this handler, the count of strings given to each CLinhaWF equals the count
            // of column names.
            strsNomesColunas_Plh = new string[] { @"Nome", @"Valor" };
            // ConversaoOBJSGI_PlhArrayList4 is an instance method wrapped in fdToSgi_PlhStr. The
            // same delegate type carries the converters of options 151 and 152.
            this.AbreTXTCriaProcessaESalvaSGI(Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0(),
              listaEntrada_Plh,
              strsNomesColunas_Plh,
              new fdToSgi_PlhStr(this.ConversaoOBJSGI_PlhArrayList4));
          }
          //Converte TXT de entrada de coordenadas reais em SGI no formato CAT ou PCAT.
          else if (iOpcao == 151)
          {
            szs3_Dlg1Abrir1Salvar0 = new CSzs3D(@"Abrir o arquivo TXT com pontos (x, y, z) reais para conversão em pilha SGI...",
              @"Salvar arquivo SGI como...");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Convertendo um arquivo TXT com pontos (x, y, z) reais em SGI...",
              Text,
              @"O arquivo TXT de pontos (x, y, z) foi convertido em SGI em {0} horas." +
              "\n" +
              @"Deseja fechar o aplicativo?");
            szs3_PlhLegJanTab0 = new CSzs3D(@"Conversão de TXT para SGI sem deformação",
              @"Dados adicionais");
            // The voxel edge default "0,12" (cm) is written with a comma as decimal separator. The
            // material id defaults to "255", the upper limit named by its label.
            listaEntrada_Plh = new ArrayList()
            {
              new CLinhaWF("Aresta do voxel cúbico para o SGI base (cm):",
              "0,12"),
              new CLinhaWF("ID para o Material no SGI (<= 255):",
              "255"),
            };
            strsNomesColunas_Plh = new string[] { @"Nome", @"Valor" };
            this.AbreTXTCriaProcessaESalvaSGI(Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0(),
              listaEntrada_Plh,
              strsNomesColunas_Plh,
              new fdToSgi_PlhStr(this.ConversaoTXTSGI_PlhArrayList_CM));
          }
          //Converte TXT de entrada de coordenadas de pixels em SGI no formato CAT ou PCAT.
          else if (iOpcao == 152)
          {
            szs3_Dlg1Abrir1Salvar0 = new CSzs3D(@"Abrir o arquivo TXT com pontos (x, y, z) de uma pilha SGI para conversão em SGI...",
              @"Salvar arquivo SGI como...");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Convertendo um arquivo TXT com pontos (x, y, z) SGI em SGI...",
              Text,
              @"O arquivo TXT de pontos (x, y, z) foi convertido em SGI em {0} horas." +
              "\n" +
              @"Deseja fechar o aplicativo?");
            szs3_PlhLegJanTab0 = new CSzs3D(@"Conversão de TXT para SGI sem deformação",
              @"Dados adicionais");
            // "520 208 1354" packs columns, rows and slices of the base SGI into one string. The
            // material id defaults to "255" as in option 151.
            listaEntrada_Plh = new ArrayList()
            {
              new CLinhaWF("Dimensôes (Coluna, Linha, Fatia) do SGI base (pixel):",
              "520 208 1354"),
              new CLinhaWF("ID para o Material no SGI (<= 255):",
              "255"),
            };
            strsNomesColunas_Plh = new string[] { @"Nome", @"Valor" };
            this.AbreTXTCriaProcessaESalvaSGI(Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0(),
              listaEntrada_Plh,
              strsNomesColunas_Plh,
              new fdToSgi_PlhStr(this.ConversaoTXTSGI_PlhArrayList_Pixels));
          }
          //Conversão de SGI em OBJ.
          else if (iOpcao == 160)
          {
            szs3_Dlg1Abrir1Salvar0 = new CSzs3D(@"Abrir o arquivo MAX para conversão em TXT...",
              @"Salvar arquivo TXT como...");
            szs3_JanExecucaoPadraoFim = new CSzs3D(@"Convertendo um arquivo SGI em OBJ...",
              Text,
              @"O arquivo SGI foi convertido em OBJ em {0} horas." +
              "\n" +
              @"Deseja fechar o aplicativo?");
            szs3_PlhLegJanTab0 = new CSzs3D(@"Conversão de arquivo SGI para OBJ",
              @"Dados adicionais");
            // listX is a local, unlike the listaEntrada_Plh field used by options 150 to 152, so
            // this table is not kept on the form after the click. Each row holds a label and three
            // values for X, Y and Z in cm, matching the four column names below. The first row is
            // the minimum corner (0, 0, 0), and the second the maximum, written with comma
            // separators as "53,04", "30,72" and "162,48".
            ArrayList listX = new ArrayList()
            {
              new CLinhaWF(@"(xmin, ymin, zmin)",
              "0",
              "0",
              "0"),
              new CLinhaWF(@"(xmax, ymax, zmax)",
              "53,04",
              "30,72",
              "162,48")
            };
            strsNomesColunas_Plh = new string[] { @"Coordenadas Reais", @"X (cm)", @"Y (cm)", @"Z (cm)" };
            // ConversaoSGIOBJ_Plh is wrapped in fdToVoid_Plh2Str; the holder, table and column
            // names go in alongside it.
            this.AbreCriaSGIProcessaESalvaOBJ(Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0(),
              listX,
              strsNomesColunas_Plh,
              new fdToVoid_Plh2Str(this.ConversaoSGIOBJ_Plh));
          }
        }
        else if (iOpcao == 200)
        {
          // Code 200 opens another window through FormasWF_RENVOTRA, as option 5 does, and sets
          // none of the holders.
          this.FormasWF_RENVOTRA(EnumMinhasJanelasWF.MetaFantomaAntropometrico3D);
        }
        //Eliminar repetições de voxels no TXT de entrada.
        else if (iOpcao == 201)
        {
          // Code 201 reads a TXT of (x, y, z) points and writes a new TXT in which repeated points
          // are eliminated.
          szs3_Dlg1Abrir1Salvar0 = new CSzs3D(@"Abrir o arquivo TXT contendo pontos (x, y, z) que podem estar repetidos...",
            @"Salvar arquivo TXT Como...");
          szs3_JanExecucaoPadraoFim = new CSzs3D(@"Eliminando repetições no arquivo TXT...",
            Text,
            @"O arquivo TXT foi salvo." +
            "\n" +
            @"Deseja fechar o programa?");
          // ConversaoTXTTXT_EliminaVoxelsRepetidos is wrapped in fdToCListStr_Str and invoked by
          // the routine.
          this.AbreTXTCriaProcessaESalvaTXT(Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim(),
            new fdToCListStr_Str(this.ConversaoTXTTXT_EliminaVoxelsRepetidos));
        }
      }
      catch (Exception ex)
      {
        // Formatting with a lone {0} yields just the exception message, so its type and stack
        // trace are not shown. The handler then returns normally.
        MessageBox.Show(string.Format("{0}", ex.Message));
      }
    }
  }
}
