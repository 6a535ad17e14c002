/*
 * Handles clicks on the menu items for exchanging IDs and related image work. It gets an integer
 * index for the clicked item, then runs one operation on a single bitmap, one or two SGI stacks,
 * or a set of BMP files. Each branch first stores captions, labels, default values and grid
 * contents in shared form fields. It then calls a ProcessaESalva or AbreCria helper and passes a
 * delegate to the routine that does the work. Index bands group the operations: below 50 bitmaps,
 * 50–99 stack ID exchanges, 100–119 hole filling, 120–139 orientation, 140–199 centring and ID
 * transfer, 200–249 file batches.
 */
using System;
using System.Windows.Forms;
using QualaLor;

namespace DIP
{
    public partial class Form1 : CForm
    {
        /// <summary>
        /// One handler serves every item of this menu, and the operation is chosen from the index
        /// returned for sender. A new item needs an index inside the right band and a matching
        /// branch in that band, or the click does nothing.
        /// </summary>
        private void MenuItemTrocas_Click(object sender, EventArgs e)
        {
            try
            {
                // The index is tested against band limits in ascending order (50, 100, 120, 140,
                // 200, 250). A value such as 103 fails the "< 50" and "< 100" tests and is handled
                // in the "< 120" band. Values of 250 or more match no band and only reach the
                // cursor reset.
                int iMenu = MensageiroMenuItemWF(sender);
                // Bitmap band. Indices 7–9, 12–49 and negative values match no branch here and
                // fall through to the cursor reset without doing any work.
                if (iMenu < 50)
                {
                    // Exchange of grey levels inside an interval for one ID, on a single bitmap.
                    if (iMenu == 0)
                    {
                        // strDlgLeg is the caption passed to AbreECriaBMP when the delegate below
                        // is created. The field is shared, so each branch that uses it assigns it
                        // first.
                        strDlgLeg = "Abrir uma imagem para troca de nct em um intervalo...";
                        // The three strings are, in order, a progress sentence, the form's own
                        // Text and the shared strMensagemSaidaBMP closing text. Later branches
                        // keep this order.
                        szs3_JanExecucaoPadraoFim =
                            new CSzs3D(
                            "Trocando os nct e obtendo a imagem de saída...",
                            Text,
                            strMensagemSaidaBMP);
                        // A one-string bundle that holds only the legend of the labelled input
                        // group.
                        szs3_FclfLeg00 = new CSzs3D("Intervalo de Tons de Cinza e Id para Troca");
                        // Labels and default values are matched by position. Label n takes value
                        // n, so "Tom de Cinza Mínimo:" starts at "0", "Tom de Cinza Máximo:" at
                        // "16" and "Id para a Troca:" at "0". Reordering one triple means
                        // reordering the other.
                        szs3_FclfLabels =
                            new CSzs3D(
                            "Tom de Cinza Mínimo:",
                            "Tom de Cinza Máximo:",
                            "Id para a Troca:");
                        // These defaults replace, for grey levels 0 through 16, the level with ID
                        // 0, as the labels describe.
                        szs3_FclfValores = new CSzs3D("0", "16", "0");
                        // The WPF Point3D only carries three numbers here. This branch sets it
                        // before the call, so the values do not depend on an earlier click.
                        ptr3dLarguras_FclfTextBoxLabel = new System.Windows.Media.Media3D.Point3D(450, 40, 180);
                        // C# evaluates arguments left to right. The Vtszs3_ call therefore runs
                        // after the fields above are set. AbreECriaBMP(strDlgLeg) then runs while
                        // the delegate is being built, before ProcessaESalvaBMP starts, and the
                        // delegate is bound to Troca on the object it returns. If that object is
                        // null, creating the delegate throws and the catch below reports it.
                        ProcessaESalvaBMP(
                            ptr3dLarguras_FclfTextBoxLabel,
                            Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                            new fdToCBmp_Fclf(AbreECriaBMP(strDlgLeg).Troca));
                    }
                    else if (iMenu == 1)
                        FormasWF_RENVOTRA(EnumMinhasJanelasWF.EnumCriandoBandeirasDobVIII);
                    else if (iMenu == 2)
                    {
                        // Index 2 uses the grid variant. Besides three labelled fields, the helper
                        // receives a string grid and its column headers, and the delegate type
                        // fdToCBmp_FclfPlh binds a method that takes both kinds of input.
                        strDlgLeg = "Abrir uma imagem para criar um buraco...";
                        szs3_JanExecucaoPadraoFim =
                            new CSzs3D(
                            "Realizando as trocas solicitadas...",
                            Text,
                            strMensagemSaidaBMP);
                        // Two legends: the first for the labelled fields, the second for the grid
                        // that describes the region and the seed.
                        szs3_FclfLegPlhLeg0 = new CSzs3D("Ids envolvidos na troca e nº de pixels", "Delimitando uma região compacta contendo uma semente");
                        szs3_FclfLabels =
                            new CSzs3D(
                            "ID Velho:",
                            "ID Novo:",
                            "Nº Máximo de Voxels a Trocar:");
                        // Defaults: old ID 0, new ID 255, and at most 1000 voxels exchanged.
                        szs3_FclfValores = new CSzs3D("0", "255", "1000");
                        // Each row is a name followed by X and Y: location (0, 0), size 128 × 128,
                        // and a seed at (50, 50) that the row name says must hold the old ID. A
                        // rectangular array forces every row to three cells, which matches the
                        // three headers below.
                        mts2d_Plh = new string[,]{
                            {"Localização","0","0"},
                            {"Dimensão","128", "128"},
                            {"Um Ponto Interno Contendo IdVelho (Semente)","50", "50"}};
                        // The number of headers must equal the row width of mts2d_Plh, three in
                        // this branch.
                        strsNomesColunas_Plh =
                            new string[] { "Dados", "X0 (Largura, X)", "Y0 (Altura, Y)" };
                        // This overload has no Point3D argument. The image is opened by
                        // AbreECriaBMP only after the bundle, grid and headers have been
                        // evaluated.
                        ProcessaESalvaBMP(
                            Vtszs3_JanExecucaoPadraoFim_FclfLegPlhLeg0_FclfLabels_FclfValores(),
                          mts2d_Plh,
                            strsNomesColunas_Plh,
                            new fdToCBmp_FclfPlh(AbreECriaBMP(strDlgLeg).TrocaConteudoCriandoBuracoMC_FclfPlhPointCollection));
                    }
                    else if (iMenu == 3)
                    {
                        // Index 3 matches index 2 in layout. It differs in the third label, the
                        // defaults and the bound routine.
                        strDlgLeg = "Abrir uma imagem para trocas em uma região fechada...";
                        szs3_JanExecucaoPadraoFim =
                            new CSzs3D(
                            "Realizando as trocas solicitadas...",
                            Text,
                            strMensagemSaidaBMP);
                        // The second legend refers to an area inside a closed region of the image,
                        // not a compact region around a seed.
                        szs3_FclfLegPlhLeg0 = new CSzs3D("Ids envolvidos na troca", "Delimitando uma área em uma região fechada da imagem");
                        szs3_FclfLabels =
                            new CSzs3D(
                            "ID Velho:",
                            "ID Novo:",
                            "Id do Contorno:");
                        // Defaults: old ID 85, new ID 170 and contour ID 255. The third field here
                        // is a contour ID, not a voxel limit as in index 2.
                        szs3_FclfValores = new CSzs3D("85", "170", "255");
                        // Same grid rows as index 2: location (0, 0), size 128 × 128 and seed (50,
                        // 50).
                        mts2d_Plh = new string[,]{
                            {"Localização","0","0"},
                            {"Dimensão","128", "128"},
                            {"Um Ponto Interno Contendo IdVelho (Semente)","50", "50"}};
                        strsNomesColunas_Plh =
                            new string[] { "Dados", "X0 (Largura, X)", "Y0 (Altura, Y)" };
                        // Bound to TrocaConteudo_FclfPlhPointCollection on the bitmap opened with
                        // the caption set above.
                        ProcessaESalvaBMP(
                            Vtszs3_JanExecucaoPadraoFim_FclfLegPlhLeg0_FclfLabels_FclfValores(),
                          mts2d_Plh,
                            strsNomesColunas_Plh,
                            new fdToCBmp_FclfPlh(AbreECriaBMP(strDlgLeg).TrocaConteudo_FclfPlhPointCollection));
                    }
                    else if (iMenu == 4)
                    {
                        // Index 4 shows only a grid, with no labelled fields. That is why it uses
                        // the four-string CSzs4D bundle, whose first string is the grid legend and
                        // whose other three follow the usual progress, Text and closing order.
                        strDlgLeg = "Abrir uma imagem para delimitar uma área...";
                        szs4_PlhLegJanExecucaoPadraoFim =
                        new CSzs4D(
                            "Delimitando uma área da imagem",
                            "Obtendo os limites de uma área na imagem...",
                            Text,
                            strMensagemSaidaBMP);
                        // The third row reuses the X and Y columns to carry the old and new IDs, 0
                        // and 255, as the headers below state.
                        mts2d_Plh = new string[,]{
                            {"Localização","0","0"},
                            {"Dimensão","128", "128"},
                            {"Ids Velho e Novo","0", "255"}};
                        // The headers name both meanings of each column, coordinate and ID,
                        // because of the shared third row.
                        strsNomesColunas_Plh =
                            new string[] { "Dados", "X (Largura, ID Velho)", "Y (Altura, ID Novo)" };
                        // The CSzs4D field is passed directly instead of through a Vtszs3_
                        // collector, and the delegate type fdToCBmp_Plh takes the grid only.
                        ProcessaESalvaBMP(
                             szs4_PlhLegJanExecucaoPadraoFim,
                             mts2d_Plh,
                            strsNomesColunas_Plh,
                            new fdToCBmp_Plh(AbreECriaBMP(strDlgLeg).TrocaConteudo_PlhPointCollection));
                    }
                    else if (iMenu == 5)
                    {
                        // Index 5 exchanges IDs on contours of a bitmap and uses the same
                        // single-legend layout as index 0.
                        strDlgLeg = "Abrir uma imagem para trocas em contornos como a pele...";
                        szs3_JanExecucaoPadraoFim =
                            new CSzs3D(
                            "Realizando as trocas solicitadas...",
                            Text,
                            strMensagemSaidaBMP);
                        szs3_FclfLeg00 = new CSzs3D("Ids envolvidos na troca");
                        szs3_FclfLabels =
                            new CSzs3D(
                            "ID Velho:",
                            "ID Novo:",
                            "ID Vizinho de ID Velho:");
                        // Defaults: old ID 0, new ID 10, and ID 85 as the neighbour that the old
                        // ID must touch, per the label.
                        szs3_FclfValores = new CSzs3D("0", "10", "85");
                        // Same three numbers as index 0, set again so this branch does not depend
                        // on earlier clicks.
                        ptr3dLarguras_FclfTextBoxLabel = new System.Windows.Media.Media3D.Point3D(450, 40, 180);
                        ProcessaESalvaBMP(
                            ptr3dLarguras_FclfTextBoxLabel,
                            Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                            new fdToCBmp_Fclf(AbreECriaBMP(strDlgLeg).TrocaContornoBmp_Fclf));
                    }
                    else if (iMenu == 6)
                    {
                        // Index 6 exchanges a list of ID pairs. The number of pairs comes from one
                        // labelled field and the pairs come from a two-column grid.
                        strDlgLeg = "Abrir uma imagem para delimitação de área...";
                        szs3_JanExecucaoPadraoFim =
                            new CSzs3D(
                            "Delimitando uma área da imagem",
                            Text,
                            strMensagemSaidaBMP);
                        // Legend, label and default value in one bundle. The pair count starts at
                        // "2".
                        szs3_FclfLegLabelValor = new CSzs3D("Troca de IDs Numa Imagem", "Nº de IDs:", "2");
                        // Grid legend bundle. Its first string is the form's Text.
                        szs3_PlhLegJanTab0 = new CSzs3D(Text, "Ids para Troca");
                        // Only the headers are assigned here. No row data is set in this branch,
                        // and the call below receives no mts2d_Plh.
                        strsNomesColunas_Plh = new string[] { "IDVelho", "IDNovo" };
                        ProcessaESalvaBMP(
                             Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0(),
                             strsNomesColunas_Plh,
                            new fdToCBmp_Plh(AbreECriaBMP(strDlgLeg).Troca_Plh));
                    }
                    else if (iMenu == 10)
                    {
                        // Index 10 centres a single bitmap.
                        strDlgLeg = "Abrir uma imagem para centralizá-la...";
                        szs3_JanExecucaoPadraoFim =
                            new CSzs3D(
                            "Realizando centralização da imagem...",
                            Text,
                            strMensagemSaidaBMP);
                        // The only input is the background ID, defaulting to "0".
                        szs3_FclfLegLabelValor = new CSzs3D("Dados para centralização de imagem", "ID do Fundo:", "0");
                        // This overload takes just the bundle and the delegate, which is bound to
                        // CentralizaBMP_Fclf on the opened bitmap.
                        ProcessaESalvaBMP(
                            Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(),
                            new fdToCBmp_Fclf(AbreECriaBMP(strDlgLeg).CentralizaBMP_Fclf));
                    }
                    else if (iMenu == 11)
                    {
                        // Index 11 works on two bitmaps. The bundle holds the two open-dialog
                        // captions (ORIGEM first, DESTINO second) and the legend.
                        szs3_Dlg2AbrirFclfLeg = new CSzs3D("Abrir a imagem ORIGEM...", "Abrir a imagem DESTINO...", "Cópia de região de uma imagem ORIGAM para outra DESTINO");
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Realizando cópia da região ORIGEM para DESTINO...",
                            Text,
                            strMensagemSaidaBMP);
                        // Two labels and two defaults: old region ID 0 and new region ID 255.
                        szs3_FclfLabels = new CSzs3D("ID da Região Velha:", "ID da Região Nova:");
                        szs3_FclfValores = new CSzs3D("0", "255");
                        // No image is opened in this method. The delegate is bound to the static
                        // CBitmap.CopiaId_Fclf, and the helper receives both dialog captions
                        // through the collected bundle.
                        AbreECria2BMPsProcessaESalvaBMP(
                            Vtszs3_Dlg2AbrirFclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores(),
                            new fdToCBmp_Fclf2CBmp(CBitmap.CopiaId_Fclf));
                    }
                }
                else if (iMenu < 100)
                {
                    // SGI stack band. In this band only, an index with no branch (72–99) reaches
                    // the final else and returns, so the cursor reset after the bands is skipped.
                    if (iMenu == 50)
                    {
                        // Index 50 exchanges one ID for another across a whole stack.
                        strDlgLeg = "Abrir pilha SGI para troca de IdVelho por IdNovo...";
                        // strMensagemFecharSGI is the closing text shared by most stack branches.
                        // Branches 51, 55, 56, 57 and 71 supply their own.
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI com IdNovo...", Text, strMensagemFecharSGI);
                        szs3_FclfLeg00 = new CSzs3D("Troca de Ids em uma Pilha SGI");
                        szs3_FclfLabels = new CSzs3D("ID Velho:", "ID Novo:");
                        // Defaults: old ID 0 and new ID 255.
                        szs3_FclfValores = new CSzs3D("0", "255");
                        // ptr3dLarguras_FclfTextBoxLabel is not assigned in this branch. It
                        // carries the value left by the last branch that set it (for example 450,
                        // 40, 180 after index 0) or its initial value if none has run yet.
                        ProcessaESalvaSGI(
                            ptr3dLarguras_FclfTextBoxLabel,
                            Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                            new fdToSgi_Fclf(AbreECriaSGI(strDlgLeg).TrocaID));
                    }
                    else if (iMenu == 51)
                    {
                        // Index 51 exchanges IDs with a 3D mode filter inside a box given in a
                        // grid.
                        strDlgLeg = "Abrir uma pilha SGI para troca de ids usando filtro de moda 3D...";
                        // The closing text is supplied inline and asks whether to save, unlike the
                        // shared stack message.
                        szs3_JanExecucaoPadraoFim =
                            new CSzs3D(
                            "Trocando IdVelho por IdModa na Região 3D Especificada...",
                            Text,
                            "As trocas baseadas na moda 3D foram realizadas.\nDeseja salvar o resultado?"
                            );
                        szs3_PlhLegJanTab0 = new CSzs3D("Filtro de moda 3D", "Localização e Dimensões");
                        // Rows are a name plus three cells: start (221, 0, 0), extents (221, 256,
                        // 1354), and the new ID 41 in the first cell. The "-" cells fill unused
                        // positions so every row keeps four entries.
                        mts2d_Plh = new string[,]{
                            {"(x0, y0, z0)","221","0","0"},
                    {"(Δx, Δy, Δz)","221","256","1354"},
                            {"(IdNovo, -, -)","41","-","-"}};
                        // Four headers are needed to match the four-cell rows, even though three
                        // are empty.
                        strsNomesColunas_Plh = new string[] { "Valores", "", "", "" };
                        ProcessaESalvaSGI(
                            Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(),
                          mts2d_Plh,
                            strsNomesColunas_Plh,
                            new fdToSgi_Plh(AbreECriaSGI(strDlgLeg).TrocaIdModaRegiao3D_Plh));
                    }
                    else if (iMenu == 52)
                    {
                        // Index 52 keeps its open caption in szs3_DlgLegCrbLeg0 instead of
                        // strDlgLeg, because the helper opens the stack itself.
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Trocando Ids na pilha SGI...", Text, strMensagemFecharSGI);
                        szs3_DlgLegCrbLeg0 = new CSzs3D("Abrir pilha SGI para troca de Ids...", "Troca de IdVelho por IdNovo");
                        // The delegate is bound to the form's own Troca_Crb, not to a stack opened
                        // here.
                        AbreCriaProcessaESalvaSGI(
                            Vtszs3_DlgLegCrbLeg0_JanExecucaoPadraoFim(),
                            new fdToSgi_CrbSgi(Troca_Crb));
                    }
                    else if ((iMenu == 53 || iMenu == 54))
                    {
                        // bBool is true only for index 54. It picks the 3D progress wording and is
                        // also passed to the helper as its first argument.
                        bool bBool = (iMenu == 54 ? true : false);
                        szs3_DlgLeg00 = new CSzs3D("Abrir a pilha SGI para troca de ids...");
                        szs3_JanExecucaoPadraoFim = new CSzs3D(bBool ? "Trocando IdVelho por IdNovo em região 3D..." :
                            "Trocando IdVelho por IdNovo em regiões 2D...", Text, strMensagemFecharSGI);
                        // The form's Text is the legend, and the seed count defaults to "4".
                        szs3_FclfLegLabelValor = new CSzs3D(
                            Text,
                            "Quantidade de Sementes:",
                            "4");
                        // Both indices 53 and 54 bind the same TrocaRegiaoAPartirDeSementes_Fclf.
                        // Only the flag and the progress text differ.
                        AbreCriaProcessaESalvaSGI(bBool,
                            Vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor(),
                            new fdToSgi_BoolFclfSgi(TrocaRegiaoAPartirDeSementes_Fclf));
                    }
                    else if (iMenu == 55)
                    {
                        // Index 55 exchanges a percentage of one ID inside an open 3D region
                        // reached from a seed.
                        strDlgLeg = "Abrir uma pilha SGI para troca em uma região 3D aberta...";
                        szs3_JanExecucaoPadraoFim =
                        new CSzs3D(
                        "Trocando o % requerido de idVelho por idNovo em uma Região Aberta da pilha SGI...",
                        Text,
                        "As trocas de Ids foram realizadas.\nDeseja salvar o resultado?");
                        szs3_PlhLegJanTab0 = new CSzs3D("Troca de Ids em uma região 3D usando sementes", "Localização e Ids");
                        // First row: old ID 0, new ID 100 and percentage 45,5, written with a
                        // comma as the decimal separator. Second row: seed at (0, 0, 0).
                        mts2d_Plh = new string[,]{
                    {"ID Velho, ID Novo, %)","0","100","45,5"},
                            {"Localização da Semente","0","0","0"}};
                        // Four empty headers keep the header count equal to the four-cell rows.
                        strsNomesColunas_Plh = new string[] {"","","",""};
                        ProcessaESalvaSGI(
                            Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(),
                          mts2d_Plh,
                            strsNomesColunas_Plh,
                            new fdToSgi_Plh(AbreECriaSGI(strDlgLeg).TrocaRegiaoAPartirDePercentual));
                    }
                    else if (iMenu == 56)
                    {
                        // Index 56 exchanges a percentage of voxels in the 3D region that holds a
                        // given ID.
                        strDlgLeg = "Abrir uma pilha SGI para troca com base em percentual...";
                        szs3_JanExecucaoPadraoFim =
                            new CSzs3D(
                            "Trocando, aleatória e uniformemente, o % requerido de idVelho por idNovo em uma Região 3D da pilha SGI que contém id fornecido...",
                            Text,
                            "As trocas de Ids foram realizadas.\nDeseja salvar o resultado?");
                        szs3_PlhLegJanTab0 = new CSzs3D("Troca de Ids em uma região 3D usando percentual", "Localização e Ids");
                        // Rows: old ID 0, new ID 100 and region ID 255; seed (0, 0, 0); percentage
                        // 45,5 with "-" padding the unused cells.
                        mts2d_Plh = new string[,]{
                    {"ID Velho, ID Novo, ID Paralelepípedo)","0","100","255"},
                            {"Localização da Semente","0","0","0"},
                            {"% de Voxels a Serem Trocados","45,5","-","-"}};
                        strsNomesColunas_Plh = new string[] { "", "", "", "" };
                        // The false flag and the bound TrocaParalelepipedo_Plh are shared with
                        // index 57. Index 57 passes true and adds rows with the box location and
                        // size.
                        ProcessaESalvaSGI(
                            false,
                            Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(),
                          mts2d_Plh,
                            strsNomesColunas_Plh,
                            new fdToSgi_BoolPlh(AbreECriaSGI(strDlgLeg).TrocaParalelepipedo_Plh));
                    }
                    else if (iMenu == 57)
                    {
                        // Index 57 exchanges a percentage inside an explicitly given box instead
                        // of a region found by ID.
                        strDlgLeg = "Abrir uma pilha SGI para troca com base em percentual...";
                        szs3_JanExecucaoPadraoFim =
                            new CSzs3D(
                            "Trocando, aleatória e uniformemente, o % requerido de idVelho por idNovo em uma Dada Região 3D da pilha SGI...",
                            Text,
                            "As trocas de Ids foram realizadas.\nDeseja salvar o resultado?");
                        szs3_PlhLegJanTab0 = new CSzs3D("Troca de Ids em uma região 3D usando percentual", "Localização e Ids");
                        // Rows: old ID 0, new ID 100 and 45,5 percent; seed (0, 0, 0); box corner
                        // (0, 0, 0); box size 128 × 128 × 128.
                        mts2d_Plh = new string[,]{
                    {"ID Velho, ID Novo, %)","0","100","45,5"},
                            {"Localização da Semente","0","0","0"},
                    {"Localização do Paralelepípedo","0","0","0"},
                    {"Dimensões do Paralelepípedo","128","128","128"}};
                        strsNomesColunas_Plh = new string[] { "", "", "", "" };
                        // The true flag selects the variant that uses the extra box rows of this
                        // grid.
                        ProcessaESalvaSGI(
                            true,
                            Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(),
                          mts2d_Plh,
                            strsNomesColunas_Plh,
                            new fdToSgi_BoolPlh(AbreECriaSGI(strDlgLeg).TrocaParalelepipedo_Plh));
                    }
                    else if (iMenu == 58)
                    {
                        // Index 58 is the stack counterpart of bitmap index 5, with the same
                        // labels.
                        strDlgLeg = "Abrir pilha SGI para troca de IdVelho (contorno) por IdNovo...";
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI com novo contorno...", Text, strMensagemFecharSGI);
                        szs3_FclfLeg00 = new CSzs3D("Troca de Ids em uma Pilha SGI");
                        szs3_FclfLabels = new CSzs3D("ID Velho:", "ID Novo:", "ID Vizinho de ID Velho:");
                        // Same defaults as index 5: old ID 0, new ID 10, neighbour ID 85.
                        szs3_FclfValores = new CSzs3D("0", "10", "85");
                        // The Point3D field is again taken as left by earlier branches.
                        ProcessaESalvaSGI(
                            ptr3dLarguras_FclfTextBoxLabel,
                            Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                            new fdToSgi_Fclf(AbreECriaSGI(strDlgLeg).TrocaContornoSgi_Fclf));
                    }
                    else if (iMenu == 59)
                    {
                        // Index 59 adds a skin layer to a stack and takes two IDs.
                        strDlgLeg = "Abrir pilha SGI adição de pele...";
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI com novo contorno...", Text, strMensagemFecharSGI);
                        szs3_FclfLeg00 = new CSzs3D("Troca de Ids em uma Pilha SGI");
                        szs3_FclfLabels = new CSzs3D("ID Velho:", "ID Novo:");
                        // Defaults: old ID 0 and new ID 100.
                        szs3_FclfValores = new CSzs3D("0", "100");
                        // This overload has no Point3D argument.
                        ProcessaESalvaSGI(
                            Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                            new fdToSgi_Fclf(AbreECriaSGI(strDlgLeg).ConstroiPele_Fclf));
                    }
                    else if (iMenu == 60)
                    {
                        // Index 60 uses a bundle with an open caption and a save caption, because
                        // the helper both opens and saves the stack.
                        szs3_Dlg1Abrir1Salvar0 = new CSzs3D(
                            "Abrir pilha SGI para troca de ids em um cilindro (tronco de cone)...",
                            "Salvar o arquivo SGI com as trocas realizadas como....");
                        szs3_JanExecucaoPadraoFim = new CSzs3D(
                            "Obtendo a nova pilha SGI, apagando por fatia ids na região informada...",
                            Text,
                            strMensagemFecharSGI);
                        // Grid legend and tab text describing centres and radii, IDs, filter size
                        // and repetitions.
                        szs3_PlhLegJanTab0 = new CSzs3D("Apagando Ids em um cilindro usando um ID Borracha", "Centros e raios, ids, dimensões de filtro e nº de repetições");
                        // An ArrayList of CLinhaWF name/value rows replaces the string grid. Each
                        // value is a string of space-separated numbers. Each base has four
                        // numbers, matching its label's centre and radius. "0 1 95" holds eraser
                        // ID 0 and the closed range [1, 95]. "3 3 5 2" holds three neighbourhood
                        // dimensions and a repetition count of 2.
                        listaEntrada_Plh = new System.Collections.ArrayList
                    {
                        new CLinhaWF("Centro da 1ª base (em pixel indexados de 0) e raio :", "173 138 551 88"),
                        new CLinhaWF("Centro da 2ª base (em pixel indexados de 0) e raio :", "173 149 644 10"),
                        new CLinhaWF("IdBorracha e intervalo fechado [IdMin, IdMax]:", "0 1 95"),
                        new CLinhaWF("Dimensões da vizinhança e nº de repetições do filtro de médias:", "3 3 5 2")};
                        // Two headers for the two CLinhaWF columns, name and value.
                        strsNomesColunas_Plh = new string[] { "Nome", "Valor" };
                        // The delegate is bound to the form's own TrocaCilindro_Plh. No stack is
                        // opened in this method.
                        AbreCriaProcessaESalvaSGI(
                            Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0(),
                            listaEntrada_Plh,
                            strsNomesColunas_Plh,
                            new fdToSgi_PlhSgi(TrocaCilindro_Plh));
                    }
                    else if (iMenu == 61)
                    {
                        // Index 61 erases every ID outside a kept list.
                        strDlgLeg = "Abrir pilha SGI para apagar ids...";
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a nova pilha SGI...", Text, strMensagemFecharSGI);
                        szs3_FclfLeg00 = new CSzs3D("Apaga ids em uma Pilha SGI");
                        szs3_FclfLabels = new CSzs3D("Lista Mantida (Separada por Espaço):", "ID Borracha:");
                        // The kept list "102 132" is space-separated in one text field, and the
                        // eraser ID defaults to 0.
                        szs3_FclfValores = new CSzs3D("102 132", "0");
                        // Wider numbers (500, 100, 200) than the default triple, set here before
                        // the call.
                        ptr3dLarguras_FclfTextBoxLabel = new System.Windows.Media.Media3D.Point3D(500, 100, 200);
                        ProcessaESalvaSGI(
                            ptr3dLarguras_FclfTextBoxLabel,
                            Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                            new fdToSgi_Fclf(AbreECriaSGI(strDlgLeg).MantemIntervaloIDs_Fclf));
                    }
                    else if (iMenu == 62)
                    {
                        // Index 62 replaces a range of grey levels with one ID across a stack.
                        strDlgLeg = "Abrir pilha SGI para troca de ids...";
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a nova pilha SGI...", Text, strMensagemFecharSGI);
                        szs3_FclfLeg00 = new CSzs3D("Troca um intervalo de ids em uma Pilha SGI");
                        szs3_FclfLabels = new CSzs3D("Tom de Cinza Mínimo:", "Tom de Cinza Máximo:", "ID Novo para a Troca:");
                        // Defaults: levels 0 through 4 become ID 0.
                        szs3_FclfValores = new CSzs3D("0", "4", "0");
                        // The Point3D field is not reset in this branch.
                        ProcessaESalvaSGI(
                            ptr3dLarguras_FclfTextBoxLabel,
                            Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                            new fdToSgi_Fclf(AbreECriaSGI(strDlgLeg).TrocaIntervaloIDs_Fclf));
                    }
                    else if (iMenu == 63)
                    {
                        // Index 63 is index 62 restricted to a 3D box given in a grid.
                        strDlgLeg = "Abrir pilha SGI para troca de ids em uma Região...";
                        szs3_JanExecucaoPadraoFim =
                            new CSzs3D("Obtendo a nova pilha SGI...",
                            Text,
                            strMensagemFecharSGI);
                        // Three strings: the legend of the labelled fields, the legend of the grid
                        // and the tab text.
                        szs3_FclfLegPlhLegTab = new CSzs3D(
                            "Troca um intervalo de ids em uma Pilha SGI",
                            "Troca um intervalo de ids em uma região 3D",
                            "Localização e Ids");
                        szs3_FclfLabels =
                            new CSzs3D(
                            "Tom de Cinza Mínimo:",
                            "Tom de Cinza Máximo:",
                            "ID Novo para a Troca:");
                        szs3_FclfValores = new CSzs3D("0", "4", "0");
                        // Rows: corner (0, 0, 0) and size 256 columns, 256 rows and 225 slices,
                        // following the four headers below.
                        mts2d_Plh = new string[,]{
                        { "Localização (x0, y0, z0)","0","0","0"},
                        { "Dimensão (Nº de Colunas, de Linhas, de Fatias)","256","256","225"}};
                        strsNomesColunas_Plh =
                            new string[] { "Dados", "X (Colunas)", "Y (Linhas)", "Z (Fatias)" };
                        // The delegate type fdToSgi_FclfPlh binds a routine that takes both the
                        // labelled fields and the grid.
                        ProcessaESalvaSGI(
                             Vtszs3_JanExecucaoPadraoFim_FclfLegPlhLegTab_FclfLabels_FclfValores(),
                             mts2d_Plh,
                            strsNomesColunas_Plh,
                            new fdToSgi_FclfPlh(AbreECriaSGI(strDlgLeg).TrocaRegiao3D_FclfPlh));
                    }
                    else if (iMenu == 64)
                    {
                        // Index 64 exchanges a list of ID pairs in a stack, in the same layout as
                        // bitmap index 6.
                        strDlgLeg = "Abrir pilha SGI para troca de ids...";
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a nova pilha SGI...", Text, strMensagemFecharSGI);
                        // The pair count defaults to "16".
                        szs3_FclfLegLabelValor = new CSzs3D(
                            "Troca de uma coleção de ids em uma Pilha SGI",
                            "Nº de IDs:",
                            "16");
                        szs3_PlhLegJanTab0 = new CSzs3D(Text, "Lista de Ids");
                        // As in index 6, only headers are set and no row data is passed.
                        strsNomesColunas_Plh = new string[] { "IDVelho", "IDNovo" };
                        ProcessaESalvaSGI(
                             Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0(),
                             strsNomesColunas_Plh,
                            new fdToSgi_Plh(AbreECriaSGI(strDlgLeg).TrocaColecaoIds_Plh));
                    }
                    else if (iMenu == 65)
                    {
                        // Index 65 takes its four inputs as name/value grid rows instead of
                        // labelled fields.
                        strDlgLeg = "Abrir pilha SGI para troca de ids...";
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Realizando as trocas solicitadas...", Text, strMensagemFecharSGI);
                        szs3_PlhLegJanTab0 = new CSzs3D("Ids Envolvidos na Troca e Nº de Voxels", "Valores de Ids");
                        // Defaults: inner ID 0, contour ID 1, background ID 200, and a cycle stops
                        // at 10 voxels.
                        mts2d_Plh = new string[,]{
                            {"Id Interno:", "0"},
                            {"Id do Contorno:","1"},
                            {"Id do Fundo:","200"},
                            {"Nº de Voxels para Parar um Ciclo:","10"}};
                        // Two headers to match the two-cell rows.
                        strsNomesColunas_Plh = new string[] { "Nome", "Valor" };
                        ProcessaESalvaSGI(
                            Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(),
                          mts2d_Plh,
                            strsNomesColunas_Plh,
                            new fdToSgi_Plh(AbreECriaSGI(strDlgLeg).TrocaIdInternoPorContorno_MC_Plh));
                    }
                    else if (iMenu == 66)
                    {
                        // Index 66 exchanges inner IDs within the 3D region bounded by a contour
                        // ID.
                        strDlgLeg = "Abrir a pilha SGI para troca de ids na região 3D de IdContorno...";
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Realizando a troca dos ids internos...", Text, strMensagemFecharSGI);
                        // The legend is the form's own Text.
                        szs3_FclfLeg00 = new CSzs3D(Text);
                        szs3_FclfLabels = new CSzs3D(
                            "IdContorno:",
                            "IdBorracha:",
                            "Nº máximo de aberturas:");
                        // Defaults: contour 120, eraser 0, and at most 2 openings.
                        szs3_FclfValores = new CSzs3D("120", "0", "2");
                        // Set in this branch before the call.
                        ptr3dLarguras_FclfTextBoxLabel = new System.Windows.Media.Media3D.Point3D(500, 30, 150);
                        ProcessaESalvaSGI(
                            ptr3dLarguras_FclfTextBoxLabel,
                            Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                            new fdToSgi_Fclf(AbreECriaSGI(strDlgLeg).TrocaIdsInternosPorContorno_Fclf));
                    }
                    else if (iMenu == 67)
                    {
                        // Index 67 has the same kind of inputs as index 65, entered as labelled
                        // fields instead of a grid.
                        strDlgLeg = "Abrir pilha SGI para troca MC de ids...";
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a nova pilha SGI...", Text, strMensagemFecharSGI);
                        szs3_FclfLeg00 = new CSzs3D("Troca de ids em uma Pilha SGI por MC");
                        szs3_FclfLabels = new CSzs3D("Id Interno Comum (Velho):", "Id do Fundo:", "Nº de Voxels para Parar um Ciclo:");
                        // Defaults: inner ID 0, background ID 200, and 10 voxels to stop a cycle.
                        szs3_FclfValores = new CSzs3D("0", "200", "10");
                        // The Point3D field is not reset in this branch.
                        ProcessaESalvaSGI(
                            ptr3dLarguras_FclfTextBoxLabel,
                            Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                            new fdToSgi_Fclf(AbreECriaSGI(strDlgLeg).TrocaIdInternoPorContorno_Moda_MC_Fclf));
                    }
                    else if (iMenu == 68)
                    {
                        // Index 68 exchanges inner IDs using the mode of a 2D neighbourhood.
                        strDlgLeg = "Abrir pilha SGI para troca de ids com base na MODA...";
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a nova pilha SGI...", Text, strMensagemFecharSGI);
                        szs3_FclfLeg00 = new CSzs3D("Dimensões da vizinhaça e IdContorno");
                        szs3_FclfLabels = new CSzs3D("Largura (ímpar):", "Altura (ímpar):", "IdContorno:");
                        // Defaults: a 3 × 3 neighbourhood, odd as the labels require, and contour
                        // ID 120.
                        szs3_FclfValores = new CSzs3D("3", "3", "120");
                        ProcessaESalvaSGI(
                            ptr3dLarguras_FclfTextBoxLabel,
                            Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                            new fdToSgi_Fclf(AbreECriaSGI(strDlgLeg).TrocaIdsInternosPorContorno_Moda_Fclf));
                    }
                    else if (iMenu == 69)
                    {
                        // Index 69 replaces each ID with the mode of a 3D neighbourhood.
                        strDlgLeg = "Abrir pilha SGI para troca MC de ids...";
                        szs3_JanExecucaoPadraoFim =
                         new CSzs3D(
                            "Obtendo a Pilha SGI de Saída com Ids Iguais à MODA na Vizinhança Informada...",
                            Text,
                            strMensagemFecharSGI);
                        szs3_FclfLeg00 = new CSzs3D("Dimensões (Ímpares) da Vizinhança");
                        szs3_FclfLabels = new CSzs3D("Colunas:", "Linhas:", "Fatias:");
                        // Defaults: 3 columns, 3 rows and 3 slices, all odd as the legend
                        // requires.
                        szs3_FclfValores = new CSzs3D("3", "3", "3");
                        // Set in this branch before the call.
                        ptr3dLarguras_FclfTextBoxLabel = new System.Windows.Media.Media3D.Point3D(620, 40, 200);
                        ProcessaESalvaSGI(
                            ptr3dLarguras_FclfTextBoxLabel,
                            Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                            new fdToSgi_Fclf(AbreECriaSGI(strDlgLeg).TrocaPorModa_Fclf));
                    }
                    else if (iMenu == 70)
                    {
                        // Index 70 replaces the outer background ID.
                        strDlgLeg = "Abrir pilha SGI para troca do IdFundoVelho...";
                        szs3_JanExecucaoPadraoFim =
                            new CSzs3D(
                            "Obtendo a Pilha SGI de Saída com  IdFundoNovo...",
                            Text,
                            strMensagemFecharSGI);
                        szs3_FclfLeg00 = new CSzs3D("Ids do fundo");
                        szs3_FclfLabels = new CSzs3D("IdFundoVelho:", "IdFundoNovo:");
                        // Defaults: background 0 becomes 220.
                        szs3_FclfValores = new CSzs3D("0", "220");
                        // Set in this branch before the call.
                        ptr3dLarguras_FclfTextBoxLabel = new System.Windows.Media.Media3D.Point3D(300, 40, 180);
                        ProcessaESalvaSGI(
                            ptr3dLarguras_FclfTextBoxLabel,
                            Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                            new fdToSgi_Fclf(AbreECriaSGI(strDlgLeg).TrocaFundoExterno_Fantoma_RENVOTRA_Fclf));
                    }
                    else if (iMenu == 71)
                    {
                        // Index 71 replaces an old inner ID that equals the background ID with a
                        // new ID.
                        strDlgLeg = "Abrir pilha SGI para troca de IdVelho interno igual a IdFundo por IdNovo...";
                        // The closing text is inline and asks whether to close the application,
                        // not whether to save.
                        szs3_JanExecucaoPadraoFim =
                            new CSzs3D(
                            "Obtendo a Pilha SGI de Saída com  IdNovo na região interna...",
                            Text,
                            "A pilha SGI foi salva.\nDeseja fechar o DIP?");
                        szs3_FclfLeg00 = new CSzs3D("Troca de IdVelho = IdFundo por IdNovo");
                        szs3_FclfLabels = new CSzs3D("IdVelho, IdNovo e IdFundoTemp:", "Fatia min e max inclusive (indexadas de 0):");
                        // "0 50 100" packs three IDs (old, new and temporary background) into one
                        // field. "110 510" is a slice range, inclusive and counted from 0.
                        szs3_FclfValores = new CSzs3D("0 50 100", "110 510");
                        // Set in this branch before the call.
                        ptr3dLarguras_FclfTextBoxLabel = new System.Windows.Media.Media3D.Point3D(350, 100, 180);
                        ProcessaESalvaSGI(
                            ptr3dLarguras_FclfTextBoxLabel,
                            Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                            new fdToSgi_Fclf(AbreECriaSGI(strDlgLeg).TrocaIdInternoIgualAIdFundo_Fclf));
                    }
                    else
                        return;
                }
                else if (iMenu < 120)
                {
                    // Hole-filling band. Indices 107–119 match no branch and fall through to the
                    // cursor reset.
                    if (iMenu == 100)
                    {
                        strDlgLeg = "Abrir a pilha SGI para preencher buracos...";
                        szs3_JanExecucaoPadraoFim =
                        new CSzs3D(
                            "Preenchendo buracos na pilha SGI de entrada...",
                            Text,
                            strMensagemFecharSGI);
                        // Two copies of the form Text, then the title of the radio group that
                        // picks the directions of the hole segments.
                        szs3_FclfLegCrbJanGrp =
                            new CSzs3D(Text, Text,
                            "Direção(ões) do(s) Segmentos(s) de Reta com Buraco - Ao Longo das...");
                        szs3_FclfLabels =
                        new CSzs3D(
                            "ID Velho:",
                            "ID Novo:");
                        // Defaults: old ID 0 and new ID 255.
                        szs3_FclfValores = new CSzs3D("0", "255");
                        // Seven radio captions: the three single directions first, then every
                        // combination of two, then all three.
                        strsLegsRadioButton = new string[] {
                            "Colunas",
                            "Linhas",
                            "Fatias",
                            "Colunas ou Linhas",
                            "Colunas ou Fatias",
                            "Linhas ou Fatias",
                            "Colunas ou Linhas ou Fatias"};
                        // The radio captions are passed to the helper, and the delegate type
                        // fdToSgi_FclfCrb binds a routine that takes fields and a radio choice.
                        ProcessaESalvaSGI(
                            Vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores(),
                            strsLegsRadioButton,
                            new fdToSgi_FclfCrb(AbreECriaSGI(strDlgLeg).PreencheBuracos_FclfCrb));
                    }
                    else if (iMenu == 101)
                    {
                        // Index 101 matches index 100 except for the extra hole-width field.
                        strDlgLeg = "Abrir a pilha SGI para preencher buracos com largura informada...";
                        szs3_JanExecucaoPadraoFim =
                            new CSzs3D(
                            "Preenchendo buracos na pilha SGI de entrada...",
                            Text,
                            strMensagemFecharSGI);
                        szs3_FclfLegCrbJanGrp =
                            new CSzs3D(Text, Text,
                            "Direção(ões) do(s) Segmentos(s) de Reta com Buraco - Ao Longo das...");
                        szs3_FclfLabels =
                            new CSzs3D(
                            "ID Velho:",
                            "ID Novo:",
                            "Largura do Buraco:");
                        // Hole width defaults to 2, after old ID 0 and new ID 255.
                        szs3_FclfValores = new CSzs3D("0", "255", "2");
                        strsLegsRadioButton = new string[] {
                      "Colunas",
                            "Linhas",
                            "Fatias",
                            "Colunas ou Linhas",
                            "Colunas ou Fatias",
                            "Linhas ou Fatias",
                            "Colunas ou Linhas ou Fatias"};
                        // Bound to the same PreencheBuracos_FclfCrb as index 100. The only
                        // difference in the call is the third field.
                        ProcessaESalvaSGI(
                            Vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores(),
                            strsLegsRadioButton,
                            new fdToSgi_FclfCrb(AbreECriaSGI(strDlgLeg).PreencheBuracos_FclfCrb));
                    }
                    else if (iMenu == 102)
                    {
                        // Index 102 fills holes with a 3D mode filter.
                        strDlgLeg = "Abrir pilha SGI com buracos...";
                        szs3_JanExecucaoPadraoFim =
                        new CSzs3D(
                            "Preenchendo buracos com filtro de moda...",
                            Text,
                            "A pilha sem buracos foi criada.\nDeseja salvar o resultado?");
                        szs3_FclfLeg00 = new CSzs3D("Filtro 3D de Moda");
                        szs3_FclfLabels = new CSzs3D(
                            "IdVelhoBuraco:",
                            "IdNovoContorno:",
                            "Aresta do Filtro de Moda (Ímpar):");
                        // Defaults: hole ID 0, new contour ID 64, and a filter edge of 5, which
                        // the label requires to be odd.
                        szs3_FclfValores = new CSzs3D("0", "64", "5");
                        ptr3dLarguras_FclfTextBoxLabel = new System.Windows.Media.Media3D.Point3D(620, 40, 200);
                        // This branch uses the fdToSgi_CFormFclf delegate type instead of
                        // fdToSgi_Fclf.
                        ProcessaESalvaSGI(
                            ptr3dLarguras_FclfTextBoxLabel,
                            Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                            new fdToSgi_CFormFclf(AbreECriaSGI(strDlgLeg).TrocaIdsModa_FclfPt3));
                    }
                    else if (iMenu == 103)
                    {
                        // Index 103 handles one organ whose 2D regions are closed by a contour ID.
                        strDlgLeg = "Abrir a pilha SGI com regiões 2D de um órgão fechadas com IdContorno...";
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Realizando trocas de ids...", Text, strMensagemFecharSGI);
                        szs3_FclfLeg00 = new CSzs3D("Ids para localizar o paralelepípedo contendo o órgão visado e realizar as trocas");
                        szs3_FclfLabels = new CSzs3D("IdContorno:", "IdNovoInterno:", "IdNovoExterno:");
                        // Defaults: contour 64, new inner 64, new outer 0.
                        szs3_FclfValores = new CSzs3D("64", "64", "0");
                        ptr3dLarguras_FclfTextBoxLabel = new System.Windows.Media.Media3D.Point3D(500, 40, 200);
                        // A second delegate, bound to the static
                        // CFantomaSGI.ObtemIdVoxel_ContornoInternoOuExterno_2D, goes with the main
                        // routine. Index 104 passes the _3D variant to the same routine.
                        ProcessaESalvaSGI(
                            ptr3dLarguras_FclfTextBoxLabel,
                            Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                            new fdToSgi_FclfFD_1D(AbreECriaSGI(strDlgLeg).PreencheBuracosInternosExternos1Orgao_Fclf),
                            new fdToByte_Array1DRVolSgi(CFantomaSGI.ObtemIdVoxel_ContornoInternoOuExterno_2D));
                    }
                    else if (iMenu == 104)
                    {
                        // Index 104 matches index 103 except for the legend and the 3D classifier.
                        strDlgLeg = "Abrir a pilha SGI com uma região 3D fechada com IdContorno...";
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Realizando trocas de ids...", Text, strMensagemFecharSGI);
                        szs3_FclfLeg00 = new CSzs3D("Ids para localizar o paralelepípedo contendo a região 3D e realizar as trocas");
                        szs3_FclfLabels = new CSzs3D("IdContorno:", "IdNovoInterno:", "IdNovoExterno:");
                        szs3_FclfValores = new CSzs3D("64", "64", "0");
                        ptr3dLarguras_FclfTextBoxLabel = new System.Windows.Media.Media3D.Point3D(500, 40, 200);
                        // Same main routine as index 103, paired with the 3D classifier.
                        ProcessaESalvaSGI(
                            ptr3dLarguras_FclfTextBoxLabel,
                            Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                            new fdToSgi_FclfFD_1D(AbreECriaSGI(strDlgLeg).PreencheBuracosInternosExternos1Orgao_Fclf),
                            new fdToByte_Array1DRVolSgi(CFantomaSGI.ObtemIdVoxel_ContornoInternoOuExterno_3D));
                    }
                    else if (iMenu == 105)
                    {
                        // Index 105 handles several organs with closed 2D regions and asks only
                        // for a background ID.
                        strDlgLeg = "Abrir a pilha SGI com N órgãos contendo regiões 2D fechadas...";
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Realizando trocas de ids...", Text, strMensagemFecharSGI);
                        // The legend is the form Text, and the background ID defaults to 0.
                        szs3_FclfLegLabelValor = new CSzs3D(Text, "IdFundo:", "0");
                        // The widest number set in this handler, (940, 40, 200).
                        ptr3dLarguras_FclfTextBoxLabel = new System.Windows.Media.Media3D.Point3D(940, 40, 200);
                        // PreencheBuracosInternosExternosNOrgaos_Fclf is paired with the 2D
                        // classifier. Index 106 pairs it with the 3D one.
                        ProcessaESalvaSGI(
                            ptr3dLarguras_FclfTextBoxLabel,
                            Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(),
                            new fdToSgi_FclfFD_1D(AbreECriaSGI(strDlgLeg).PreencheBuracosInternosExternosNOrgaos_Fclf),
                            new fdToByte_Array1DRVolSgi(CFantomaSGI.ObtemIdVoxel_ContornoInternoOuExterno_2D));
                    }
                    else if (iMenu == 106)
                    {
                        // Index 106 matches index 105 except for the classifier.
                        strDlgLeg = "Abrir a pilha SGI com N órgãos contendo regiões 3D fechadas...";
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Realizando trocas de ids...", Text, strMensagemFecharSGI);
                        szs3_FclfLegLabelValor = new CSzs3D(Text, "IdFundo:", "0");
                        ptr3dLarguras_FclfTextBoxLabel = new System.Windows.Media.Media3D.Point3D(940, 40, 200);
                        ProcessaESalvaSGI(
                            ptr3dLarguras_FclfTextBoxLabel,
                            Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(),
                            new fdToSgi_FclfFD_1D(AbreECriaSGI(strDlgLeg).PreencheBuracosInternosExternosNOrgaos_Fclf),
                            new fdToByte_Array1DRVolSgi(CFantomaSGI.ObtemIdVoxel_ContornoInternoOuExterno_3D));
                    }
                }
                else if (iMenu < 140)
                {
                    #region Orientação
                    // Orientation band. Indices 124–139 match no branch and fall through to the
                    // cursor reset.
                    if (iMenu == 120)
                    {
                        strDlgLeg = "Abrir pilha SGI transversal...";
                        // The closing text has three composite-format placeholders, labelled for
                        // lines, columns and slices.
                        szs3_JanExecucaoPadraoFim = new CSzs3D(
                            "Obtendo a pilha SGI com orientação sagital...",
                            Text,
                            "A pilha SGI de imagens sagitais foi criada\ncom {0} linhas, {1} colunas e {2} fatias.\nDeseja salvá-la?");
                        // The enum value SagitalYZ picks the target orientation for the shared
                        // ToCFantoma_TrocaOrientacaoDeTransversalPara routine.
                        ProcessaESalvaSGI(
                            EnumTipoProjecao.SagitalYZ,
                            szs3_JanExecucaoPadraoFim,
                            new fdToSgi_EnumProjecao(AbreECriaSGI(strDlgLeg).ToCFantoma_TrocaOrientacaoDeTransversalPara));
                    }
                    else if (iMenu == 121)
                    {
                        strDlgLeg = "Abrir pilha SGI transversal...";
                        szs3_JanExecucaoPadraoFim = new CSzs3D(
                            "Obtendo a pilha SGI com orientação coronal...",
                            Text,
                            "A pilha SGI de imagens coronais foi criada\ncom {0} linhas, {1} colunas e {2} fatias.\nDeseja salvá-la?");
                        // Same routine as index 120, with CoronalXZ as the target.
                        ProcessaESalvaSGI(
                            EnumTipoProjecao.CoronalXZ,
                            szs3_JanExecucaoPadraoFim,
                            new fdToSgi_EnumProjecao(AbreECriaSGI(strDlgLeg).ToCFantoma_TrocaOrientacaoDeTransversalPara));
                    }
                    else if (iMenu == 122)
                    {
                        // The bundle is built inline and not stored in a field. Its three strings
                        // are the open caption, the progress text and the closing text.
                        AbreCriaSGIProcessaESalvaSGI(
                            new CSzs3D(
                                "Abrir a pilha SGI para rotação...",
                                "Obtendo a pilha SGI com orientação personalizada...",
                                "A pilha SGI de imagens com rotação personalizada foi salva.\nDeseja fechar o aplicativo?"));
                    }
                    else if (iMenu == 123)
                    {
                        // Index 123 produces a stack inverted along Z.
                        strDlgLeg = "Abrir pilha SGI...";
                        szs3_JanExecucaoPadraoFim = new CSzs3D(
                            "Obtendo a pilha transversal SGI invertida...",
                            Text,
                            strMensagemFecharSGI);
                        // fdToSgi binds a routine that takes no user input, so only the bundle is
                        // passed.
                        ProcessaESalvaSGI(
                            szs3_JanExecucaoPadraoFim,
                            new fdToSgi(AbreECriaSGI(strDlgLeg).FantomaInvertidoZ));
                    }
                    #endregion
                }
                else if (iMenu < 200)
                {
                    // Centring and transfer band. Only 140, 150 and 151 have branches, and other
                    // indices fall through to the cursor reset.
                    if (iMenu == 140)
                    {
                        // The caption states that the stack must have background ID 0.
                        strDlgLeg = "Abrir pilha SGI com idFundo = 0...";
                        szs3_JanExecucaoPadraoFim =
                            new CSzs3D(
                            "Centralizando as imagens da pilha SGI com idFundo = 0...",
                            Text,
                            strMensagemFecharSGI);
                        // The fdToSgi_Byte delegate binds CentralizaSGI, and no input fields are
                        // shown.
                        ProcessaESalvaSGI(
                            szs3_JanExecucaoPadraoFim,
                            new fdToSgi_Byte(AbreECriaSGI(strDlgLeg).CentralizaSGI));
                    }
                    else if (iMenu == 150)
                    {
                        // Index 150 copies one ID from a second stack into the first with no
                        // restriction on which IDs are overwritten.
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Transferindo idNovo da 2ª para a 1ª pilha SGI aberta sem restrição de troca...",
                            Text, strMensagemFecharSGI);
                        // Captions in order: the receiving stack, the providing stack and the save
                        // dialog.
                        szs3_Dlg2Abrir1Salvar = new CSzs3D(
                            "Abrir a Pilha SGI que RECEBE o idNovo...",
                            "Abrir a Pilha SGI que FORNECE o idNovo...",
                            "Salvar Pilha SGI de saída como...");
                        // The transferred ID defaults to "47".
                        szs3_FclfLegLabelValor = new CSzs3D(Text, "Id Transferido:", "47");
                        // The delegate is bound to the static CFantomaSGI.TransfereId_Fclf, and
                        // both stacks are opened by the helper.
                        AbreCriaDoisSGIsProcessaESalvaSGI_Ids(
                            Vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor(),
                            new fdToSgi_Fclf2Sgi(CFantomaSGI.TransfereId_Fclf));
                    }
                    else if (iMenu == 151)
                    {
                        // Index 151 is index 150 limited to a list of IDs that may be overwritten.
                        szs3_JanExecucaoPadraoFim = new CSzs3D("Transferindo idNovo da 2ª para a 1ª pilha SGI com trocas específicas...",
                            Text, strMensagemFecharSGI);
                        szs3_Dlg2AbrirFclfLeg = new CSzs3D(
                            "Abrir a Pilha SGI que RECEBE o idNovo...",
                            "Abrir a Pilha SGI que FORNECE o idNovo...",
                            Text);
                        // The list field is space-separated. Its default "150" holds one ID, and
                        // the transferred ID is 39.
                        szs3_FclfLabels = new CSzs3D("Id Transferido:", "Ids que Podem Ser Trocados (Separados por Espaço):");
                        szs3_FclfValores = new CSzs3D("39", "150");
                        // The static TransfereId_FclfRStr receives the extra list field.
                        AbreCriaDoisSGIsProcessaESalvaSGI_Ids(
                            Vtszs3_Dlg2AbrirFclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores(),
                            new fdToSgi_Fclf2Sgi(CFantomaSGI.TransfereId_FclfRStr));
                    }
                }
                else if (iMenu < 250)
                {
                    // File batch band. Only 200 and 201 have branches.
                    if (iMenu == 200)
                    {
                        // A single file is selected, and its base name identifies the whole set,
                        // as the legend below requires.
                        szs3_DlgLeg00 = new CSzs3D("Selecione um dos arquivos cujo nome-base será Trocado...");
                        szs3_JanExecucaoPadraoFim = new CSzs3D(
                            "Salvando as imagens com novo nome-base...",
                            Text,
                            "O nome-base dos arquivos foi trocado\ne as imagens foram salvas\nem {0}.\nDeseja fechar o aplicativo?");
                        // The legend warns that all inputs must share one base name. The output
                        // base name defaults to "Imagem_".
                        szs3_FclfLegLabelValor = new CSzs3D(
                            "Todas as imagens de entrada devem ter o mesmo nome-base!",
                            "Nome-Base dos arquivos de saída:",
                            "Imagem_");
                        // Bound to the form's own TrocaNomesArquivosBMP_Fclf, which receives the
                        // fields and an array of strings.
                        AbreCriaBMPsProcessaESalvaBMPs_TrocaNomes(
                            Vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor(),
                            new fdToVoid_FclfArray1DStr(TrocaNomesArquivosBMP_Fclf));
                    }
                    else if (iMenu == 201)
                    {
                        // Three strings: the caption for selecting all input files, the field
                        // legend and the title of the Monte Carlo choice.
                        szs3_DlgLegFclfLegCrbLeg = new CSzs3D(
                            "Selecione os TODOS os Arquivos de Entrada...",
                            "Ids Envolvidos na Troca e Quantidade de ID Novo na Saída",
                            "Escolha uma Condição Monte Carlo para Troca do ID Velho pelo ID Novo");
                        szs3_JanExecucaoPadraoFim = new CSzs3D(
                            "Obtendo a quantidade de ID Novo na entrada...",
                            Text,
                            "As imagens foram ajustadas.\nDeseja fechar o aplicativo?");
                        szs3_FclfLabels = new CSzs3D("ID Velho:", "ID Novo:", "Quantidade de ID Novo da Saída:");
                        // Defaults: old ID 3, new ID 132, and a target of 61895316 new-ID pixels
                        // in the output.
                        szs3_FclfValores = new CSzs3D("3", "132", "61895316");
                        // The choice captions come from the static
                        // CBitmap.strsNomesOperacoesTrocaMC instead of a local array.
                        AbreCriaProcessaESalvaBMPs(
                            Vtszs3_DlgLegFclfLegCrbLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores(),
                            CBitmap.strsNomesOperacoesTrocaMC,
                            new fdToVoid_FclfCrbArray1DStr(CriaESalvaBMPs_FclfCrb));
                    }
                }
                // This runs after every band except the 50–99 early return. When an exception is
                // thrown it is skipped, because control jumps straight to the catch.
                if (Cursor != Cursors.Default)
                    Cursor = Cursors.Default;
            }
            catch (Exception err)
            {
                // Only the exception's Message is shown, without its type or stack trace, and the
                // cursor is left unchanged.
                MessageBox.Show($"{err.Message}");
            }
        }
    }
}
