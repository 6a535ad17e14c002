/*
 * Routes menu clicks for derivative filters, combined techniques, noise, masks, the frequency
 * domain and restoration to image-processing routines. Each handler turns the sender into an
 * integer id with MensageiroMenuItemWF and switches on it. A branch fills shared form fields with
 * dialog titles, progress captions, end-of-run questions and default input values. It then passes
 * them to ProcessaESalvaBMP or ProcessaESalvaSGI, along with a method of the bitmap or SGI stack
 * that AbreECriaBMP or AbreECriaSGI opens. These fields are per-run state shared by every handler,
 * so each branch assigns the ones it needs just before the Vtszs3_ bundle call and the processing
 * call.
 */
using System;
using QualaLor;

namespace DIP
{
    public partial class Form1 : CForm
    {
        /// <summary>
        /// Handles the derivative filters: ids 0 and 1 work on a single monochrome bitmap, and ids
        /// 2 to 5 work on SGI stacks.
        /// </summary>
        void MenuItemFiltrosDerivadas_Click(object sender, EventArgs e)
        {
            // Only ids 0 to 5 have a case; any other id leaves the handler without opening or
            // processing anything.
            int intIdEmenuItemWF = MensageiroMenuItemWF(sender);
            switch (intIdEmenuItemWF)
            {
                case 0: //gradienteSobelMono:
                    strDlgLeg = "Abrir a imagem monocromática para destacar contornos...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem com os contornos destacados...", this.Text, "A imagem do gradiente de Sobel foi criada.\nDeseja salvá-la?");
                    // AbreECriaBMP(strDlgLeg) is evaluated as an argument, so the image is opened
                    // before ProcessaESalvaBMP starts. The bound method GradienteSobelMono is what
                    // ProcessaESalvaBMP will run on it.
                    ProcessaESalvaBMP(szs3_JanExecucaoPadraoFim, AbreECriaBMP(strDlgLeg).GradienteSobelMono);

                    break;
                case 1: //laplaciano3x3:
                    strDlgLeg = "Abrir a imagem monocromática para obter a imagem do laplaciano...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem filtrada com o laplaciano...", this.Text, "A imagem foi filtrada.\nDeseja salvá-la?");
                    szs3_PlhLegJanTab0 = new CSzs3D("Matriz 3 x 3 de Coeficientes", "Aceite os coeficientes padrões ou digite novos valores");
                    strsNomesColunas_Plh = new string[] { "A", "B", "C" };
                    // The true flag, the 3x3 default mask from Matriz_RENVOTRA and the column
                    // headings A, B and C go with the bound Laplaciano3x3_Plh. That method takes a
                    // coefficient grid (Plh) for which the user can accept the defaults or type
                    // new values, as the legend above says.
                    ProcessaESalvaBMP(true, Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(), Matriz_RENVOTRA.MascaraImagemLaplaciano3x3, strsNomesColunas_Plh, AbreECriaBMP(strDlgLeg).Laplaciano3x3_Plh);
                    
                    break;
                case 2: // gradienteSobelSGI2D e gradienteSobelSGI3D:
                case 3:
                    // Id 2 gives " 2D " and id 3 gives " 3D ". The surrounding spaces let the text
                    // sit between the words of the captions below.
                    string strDim = intIdEmenuItemWF == 2 ? " 2D " : " 3D ";

                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI Sobel" + strDim + "de saída...", this.Text,
                        "A pilha SGI de imagens Sobel" + strDim + "foi salva.\nDeseja fechar o DIP?");

                    // The boolean is false for id 2 and true for id 3. Apart from the caption
                    // text, it is the only difference between the two runs.
                    ProcessaESalvaSGI(intIdEmenuItemWF == 2 ? false : true, szs3_JanExecucaoPadraoFim,
                        AbreECriaSGI(strDlgLeg).GradienteSobel);

                    break;
                case 4: // laplaciano3x3SGI2D e laplaciano3x3x3SGI3D:
                    strDlgLeg = "Abrir pilha SGI para filtragem com laplaciano 2D...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem filtrada com o laplaciano 2D...", this.Text, "A pilha SGI de imagens laplacianas 2D foi criada.\nDeseja salvá-la?");
                    szs3_PlhLegJanTab0 = new CSzs3D("Matriz 3 x 3 de Coeficientes", "Aceite os coeficientes padrões ou digite novos valores");
                    strsNomesColunas_Plh = new string[] { "A", "B", "C" };

                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(), Matriz_RENVOTRA.MascaraImagemLaplaciano3x3, strsNomesColunas_Plh, AbreECriaSGI(strDlgLeg).Laplaciano3x3);

                    break;
                case 5:
                    strDlgLeg = "Abrir pilha SGI para filtragem com laplaciano 3D...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem filtrada com o laplaciano 3D...", this.Text, "A pilha SGI de imagens laplacianas 3D foi criada.\nDeseja salvá-la?");
                    szs3_PlhLegJanTab0 = new CSzs3D("Matriz 3 x 3 x 3 de Coeficientes", "Aceite os coeficientes padrões ou digite novos valores");
                    strsNomesColunas_Plh = new string[] { "A", "B", "C" };

                    // The stack is opened once into a local so that the lambda can pass both the
                    // grid plh and this stack to Laplaciano3x3x3_Plh. The grid starts from the
                    // 3x3x3 default mask instead of the 3x3 one used by case 4.
                    CFantomaSGI fanLaplaciano3D = AbreECriaSGI(strDlgLeg);
                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(), Matriz_RENVOTRA.MascaraImagemLaplaciano3x3x3, strsNomesColunas_Plh, plh => Laplaciano3x3x3_Plh(plh, fanLaplaciano3D));

                    break;
            }
        }

        /// <summary>
        /// Only id 0, filtered back-projection, is handled; other ids do nothing.
        /// </summary>
        void MenuItemCombinacoesTecnicas_Click(object sender, EventArgs e)
        {
            int intIdEmenuItemWF = MensageiroMenuItemWF(sender);
            switch (intIdEmenuItemWF)
            {
                case 0: // filtro de Retro-Projeção Filtrada:
                    strDlgLeg = "Abrir uma imagem para filtragem por retro-projeção...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem combinada...", this.Text, "A imagem da retro-projeção filtrada foi criada.\nDeseja salvá-la?");
                    // The single input is labelled "Beta:" and defaults to the text "0,4", which
                    // uses a comma as the decimal separator.
                    szs3_FclfLegLabelValor = new CSzs3D("FMétodo da Retro-projeção Filtrada", "Beta:", "0,4");

                    ProcessaESalvaBMP(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaBMP(strDlgLeg).FiltroMPRF_Fclf);
                    
                    break;
            }
        }

        /// <summary>
        /// Ids below 50 add noise to a bitmap and id 50 multiplies it in, as the legend prefix
        /// chosen below shows. All branches share the captions built before the switch.
        /// </summary>
        void MenuItemRuidos_Click(object sender, EventArgs e)
        {
            int intIdEmenuItemWF = MensageiroMenuItemWF(sender);

            string strFrmt = "Abrir uma imagem para adição de ruído {0}...";
            string[] strsTipoRuido = new string[] { "exponencial", "gama", "gaussiano", "sal-e-pimenta", "laplaciano", "de Rayleigh", "uniforme", "gaussiano multiplicativo" };
            // Maps the id to an index into strsTipoRuido. Ids below 50 are used as they are, so 2
            // gives "gaussiano". Id 50 gives 50 − 43 = 7, "gaussiano multiplicativo", the last
            // entry.
            int intIdxRuido = intIdEmenuItemWF < 50 ? intIdEmenuItemWF : intIdEmenuItemWF - 43;

            strDlgLeg = string.Format(strFrmt, strsTipoRuido[intIdxRuido]);
            // The form legend starts with "Adição de" for additive ids and "Multiplicação de" for
            // id 50, followed by the menu item's text.
            szs3_FclfLeg00 = new CSzs3D(intIdEmenuItemWF < 50 ? "Adição de " + this.Text : "Multiplicação de " + this.Text);

            // These mean and standard-deviation labels are the default. They are kept by the
            // Erlang, Gauss, Rayleigh and uniform cases, while cases 0, 3, 4 and 50 replace them.
            szs3_FclfLabels = new CSzs3D("Média:", "Desvio-Padrão:");

            string
                strTipoRuido = strsTipoRuido[intIdxRuido],
                strEscreveCaption = string.Format("Inserindo o ruído {0} na imagem...", strTipoRuido),
                strExplicaSalvar = "A imagem com ruído {0} foi criada.\nDeseja salvá-la?";

            // strExplicaSalvar stays a format string so that the noise name can be inserted here
            // and again in the multiplicative branch.
            szs3_JanExecucaoPadraoFim = new CSzs3D(strEscreveCaption, this.Text, string.Format(strExplicaSalvar, strTipoRuido));

            // The else further down belongs to this if, because the whole switch counts as one
            // statement.
            if (intIdEmenuItemWF < 50)
                switch (intIdEmenuItemWF)
            {
                case 0: // Exponencial                    
                    // Exponential noise needs only a mean, so the two-label default is cut down to
                    // one label with the default 128.
                    szs3_FclfLabels = new CSzs3D("Média:");

                    szs3_FclfValores = new CSzs3D("128");

                    ProcessaESalvaBMP(Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaBMP(strDlgLeg).RuidoExponencial_FclfR);

                    break;
                case 1: // Erlang;
                    // The menu comment says Erlang, while index 1 of strsTipoRuido is "gama", so
                    // the captions call this noise gamma.
                    szs3_FclfValores = new CSzs3D("128", "30");

                    ProcessaESalvaBMP(Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaBMP(strDlgLeg).RuidoErlang_FclfSzf);

                    break;
                case 2: // Gauss
                    szs3_FclfValores = new CSzs3D("128", "16");

                    ProcessaESalvaBMP(Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaBMP(strDlgLeg).RuidoGauss_FclfSzf);

                    break;
                case 3: // Impulsivo

                    // Impulse noise takes three values: the occurrence percentage, the pepper gray
                    // tone and the salt gray tone, which default to 10, 0 and 255.
                    szs3_FclfLabels = new CSzs3D("% de Ocorrência do Ruído:", "Tom de Cinza Pimenta:", "Tom de Cinza Sal:");

                    szs3_FclfValores = new CSzs3D("10", "0", "255");

                    ProcessaESalvaBMP(Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaBMP(strDlgLeg).RuidoImpulsivo_FclfPt3);

                    break;
                case 4: // Laplacian
                    // Laplace noise uses one coefficient with the default 32.
                    szs3_FclfLabels = new CSzs3D("Coeficiente de Laplace:");

                    szs3_FclfValores = new CSzs3D("32");

                    ProcessaESalvaBMP(Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaBMP(strDlgLeg).RuidoLaplace_FclfR);

                    break;
                case 5: // Rayleigh
                    szs3_FclfValores = new CSzs3D("128", "30");

                    ProcessaESalvaBMP(Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaBMP(strDlgLeg).RuidoRayleigh_FclfSzf);

                    break;
                case 6: // Uniforme:
                    // Uniform noise keeps the two default labels, with 0 and 30 as starting
                    // values.
                    szs3_FclfValores = new CSzs3D("0", "30");

                    ProcessaESalvaBMP(Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaBMP(strDlgLeg).RuidoUniforme_FclfSzf);
                    
                    break;
                    
                // Id 7 reaches this point after all captions are built and returns without opening
                // an image.
                default: return;
            }
            else
            {
                strDlgLeg = string.Format(strFrmt, strsTipoRuido[intIdEmenuItemWF - 43]);

                strEscreveCaption = string.Format(strEscreveCaption, strsTipoRuido[intIdEmenuItemWF - 43]);

                szs3_JanExecucaoPadraoFim = new CSzs3D(strEscreveCaption, this.Text, string.Format(strExplicaSalvar, strTipoRuido));

                // Only id 50 is handled on the multiplicative side; any other id returns.
                switch (intIdEmenuItemWF)
                {
                    case 50: // Multiplicativo
                        szs3_FclfLabels = new CSzs3D("Desvio-padrão:");

                        // The default standard deviation is the text "0,5", with a comma as the
                        // decimal separator.
                        szs3_FclfValores = new CSzs3D("0,5");

                        // The bound method is RuidoGauss_FclfR, the one-value form, instead of the
                        // two-value RuidoGauss_FclfSzf used by additive case 2.
                        ProcessaESalvaBMP(Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaBMP(strDlgLeg).RuidoGauss_FclfR);

                        break;

                    default: return;
                }
            }
        }
            
        /// <summary>
        /// Only ids 10 to 49 are considered. The tests run in order: 10 is for 2D masks, then any
        /// id below 30 (11 to 29) is for 3D masks, followed by 30, 31 and 40. For example, 15 falls
        /// into the 3D branch.
        /// </summary>
        void MenuItemMascaras_Click(object sender, EventArgs e)
        {
            int intIdEmenuItemWF = MensageiroMenuItemWF(sender);

            if (intIdEmenuItemWF >= 10 && intIdEmenuItemWF < 50)
            {
                string strCaptionId = "Obtendo a Pilha SGI Usando Máscaras Compostas por " + this.Text;

                if (intIdEmenuItemWF == 10) // Máscaras 2D:
                {
                    strDlgLeg = "Abrir a Pilha SGI de Imagens Base para a Construção das Máscaras 2D...";

                    szs3_JanExecucaoPadraoFim = new CSzs3D("Construindo Máscaras 2D...", strCaptionId, strMensagemFecharSGI);
                    // Each mask branch offers "Id da Máscara:" with the default 255.
                    szs3_FclfLegLabelValor = new CSzs3D(strCaptionId, "Id da Máscara:", "255");

                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaSGI(strDlgLeg).Mascaras2D_Fclf);
                }
                else if (intIdEmenuItemWF < 30) // Máscaras 3D:
                {
                    strDlgLeg = "Abrir a Pilha SGI de Imagens Base para a Construção das Máscaras 3D...";

                    szs3_JanExecucaoPadraoFim = new CSzs3D("Construindo Máscaras 3D...", strCaptionId, strMensagemFecharSGI);
                    szs3_FclfLegLabelValor = new CSzs3D(strCaptionId, "Id da Máscara:", "255");

                    // The menu id itself goes to CriaProcessaBinSalvaSGI, so each of the ids 11 to
                    // 29 reaches it with its own value.
                    CriaProcessaBinSalvaSGI(intIdEmenuItemWF, Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaSGI(strDlgLeg).Mascaras3D_Fclf);
                }
                else if (intIdEmenuItemWF == 30) // Máscaras obtidas por meio de operações elementares entre elas:
                {
                    // This branch leaves strDlgLeg unset and carries the open-dialog text in
                    // szs3_DlgLeg00. The open, process and save steps all happen inside
                    // AbreCriaSGIProcessaESalvaSGIs_Mascaras3D_Fclf.
                    szs3_DlgLeg00 = new CSzs3D("Abrir pilha SGI para obtenção de 19 máscaras baseadas em operações de lógica...");

                    // The {0} and {1} placeholders in the caption, and {0} in the closing
                    // question, are left unfilled here.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a {0}a. de {1} pilhas de imagens de máscaras baseadas nos pixels nas extremidades nas 3 direções e nas operações de lógicas OU / E...",
                      strCaptionId,
                      "As Pilhas SGI de Imagens com as Máscaras Foram Salvas na Pasta\n{0}\nDeseja Fechar o Programa?"
                    );
                    szs3_FclfLegLabelValor = new CSzs3D(strCaptionId, "Id da Máscara:", "255");

                    AbreCriaSGIProcessaESalvaSGIs_Mascaras3D_Fclf(Vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor());
                }
                else if (intIdEmenuItemWF == 31) // Máscara compacta:
                {
                    strDlgLeg = "Abrir a Pilha SGI da Máscara Compacta...";

                    szs3_JanExecucaoPadraoFim = new CSzs3D("Construindo a Máscara Compacta...", strCaptionId, strMensagemFecharSGI);
                    szs3_FclfLeg00 = new CSzs3D(strCaptionId);
                    // The compact mask takes an old id, a new id and an outer id (for example the
                    // background), which default to 255, 0 and 0.
                    szs3_FclfLabels = new CSzs3D("ID Velho:", "ID Novo:", "Id Externo (Ex. id do Fundo):");
                    szs3_FclfValores = new CSzs3D("255", "0", "0");

                    ProcessaESalvaSGI(ptr3dLarguras_FclfTextBoxLabel, Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                        AbreECriaSGI(strDlgLeg).ApagaIDInterno3D_Fclf
                    );
                }
                else if (intIdEmenuItemWF == 40) // Operações voxel a voxel entre a pilha de imagens e a máscara:
                {
                    // Two open dialogs are needed: one for the stack to transform, and one for a
                    // 3D mask with id 255 and the same dimensions.
                    szs3_Dlg2Abrir0 = new CSzs3D("Abrir a Pilha SGI de Imagens a Ser Transformada...", "Abrir a Pilha SGI com a Máscara 3D com id = 255 e mesmas dimensões da Pilha de Imagens...");

                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a Pilha SGI Transformada...", this.Text, strMensagemFecharSGI);

                    szs3_CrbJanGrp0 = new CSzs3D(strCaptionId, "Escolha uma Técnica de Máscara");

                    // OperacaoMascara3D_Crb is passed as the operation, and the user picks the
                    // masking technique from the radio group titled above.
                    AbreCriaDoisSGIsProcessaESalvaSGI_VoxelAVoxel(Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim_CrbJanGrp0(), OperacaoMascara3D_Crb);
                }
                else return;
            }
        }

        /// <summary>
        /// Ids 0, 1 and 5 process here, ids 2 to 4 open separate filter windows, and other ids do
        /// nothing.
        /// </summary>
        void MenuItemDominioDeFrequencias_Click(object sender, EventArgs e)
        {
            int intIdEmenuItemWF = MensageiroMenuItemWF(sender);
            switch (intIdEmenuItemWF)
            {
                case 0: //EspectroFurierMagSingle
                    // Both an open title and a save title are given, because the method below
                    // opens no image beforehand the way AbreECriaBMP does.
                    szs3_Dlg1Abrir1Salvar0 = new CSzs3D("Abrir a imagem para a transformada de Furier...", "Salvar a imagem do espectro como...");
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a Imagem do Espectro de Fourier...", this.Text, "A Imagem do Espectro de Fourier foi criada.\nDeseja salvá-la?");

                    // ImagemEspectroFurierSelrelia is passed directly, instead of a method bound
                    // to an image that was already opened.
                    ProcessaESalvaBMP(Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim(), ImagemEspectroFurierSelrelia);

                    break;
                case 1: // Espectro de Fourier SGI 2D ou 3D:
                case 5:
                    strDlgLeg = "Abrir a pilhar SGI para a transformada de Furier...";
                    // The closing question has {0} minute and {1} second placeholders, which are
                    // not filled here.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI do espectro de Fourier da pilha SGI de entrada...", this.Text,
                        "A pilha SGI de imagens do espectro de Fourier foi criada em {0} min : {1} seg.\nDeseja salvá-la?");

                    // The boolean is false for id 1 and true for id 5, the only difference between
                    // the two runs.
                    ProcessaESalvaSGI(intIdEmenuItemWF == 5 ? true : false, szs3_JanExecucaoPadraoFim, 
                        AbreECriaSGI(strDlgLeg).EspectroFourierSGI
                    );


                    break;
                case 2: // Os filtros i, ii e iii, em SGI 2D:
                    // Cases 2 to 4 only open a window through FormasWF_RENVOTRA, and each case
                    // picks its own EnumMinhasJanelasWF value.
                    FormasWF_RENVOTRA(EnumMinhasJanelasWF.Fclf_JanFMistoRad12F_Eh7Eh0);

                    break;
                case 3: // os filtros analisados até aqui, mas em 3 dimensões:
                    FormasWF_RENVOTRA(EnumMinhasJanelasWF.Fclf_JanFMistoRad12F_Eh7Eh0_3x3x3);

                    break;
                case 4: // O filtro Real do Butter Workt em SGI 2D (trocar o nome para filtro Homomórfico:
                    FormasWF_RENVOTRA(EnumMinhasJanelasWF.Fclf_JanFMistoRad12F_Eh1Eh0_RedutorRuidos);

                    break;
            };
        }

        /// <summary>
        /// Only id 50, width-based resampling with restoration, is handled.
        /// </summary>
        void MenuItemRestauracoes_Click(object sender, EventArgs e)
        {
            int intIdEmenuItemWF = MensageiroMenuItemWF(sender);
            switch (intIdEmenuItemWF)
            {
                case 50: // Reamostra sem deformação com base na largura:
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI de imagens reamostradas e restauradas com base na função estatística selecionada e numa máscara 3 x 3 x 3...", 
                        this.Text,
                        "Foi criada a pilha SGI reamostrada e restaurada.\nDeseja salvá-la?"
                    );

                    // The column count defaults to 1880.
                    szs3_FclfLegLabelValor = new CSzs3D("Reamostragem sem deformação baseada na largura para restauração", "Nº de Colunas:", "1880");
                    
                    szs3_CrbJanGrp0 = new CSzs3D("Restauração de Imagens", "Escolha uma Função Estatística");
                    // The five labels become the radio buttons of the group titled above:
                    // arithmetic mean, mode, minimum, median and maximum.
                    strsLegsRadioButton = new string[] {
                        "Média Aritmética", "Moda", "Mínimo", "Mediana", "Máximo"
                    };

                    // The label array travels next to the bundle, so
                    // ReamostragemXYZ_FuncoesEstatisticas_FclfCrb gets both the column count form
                    // and the choice of statistic.
                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbJanGrp0(), strsLegsRadioButton, AbreECriaSGI(strDlgLeg).ReamostragemXYZ_FuncoesEstatisticas_FclfCrb);

                    break;
            };
        }

    }
}
