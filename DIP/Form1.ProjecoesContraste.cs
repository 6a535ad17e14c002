/*
 * Menu click handlers of the main window, covering projections and sections, rotations, printing,
 * counts, visualizations, contrast transforms, histogram equalization, statistics and logical
 * operations. Each handler reads the index of the clicked entry with MensageiroMenuItemWF and
 * branches on it. It fills the form's shared caption and table fields (the szs3_* CSzs3D values,
 * strDlgLeg, mts2d_Plh, the column names and widths) and then calls a generic open-process-save
 * helper. The work itself goes in as a delegate, most often bound to a method of a stack or image
 * that AbreECriaSGI or AbreECriaBMP opens while the call's arguments are evaluated, so the input
 * is opened before the helper runs. Because these fields are shared, a field a branch does not set
 * keeps the value it was last given anywhere on the form.
 */
using QualaLor;
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using MessageBox = System.Windows.Forms.MessageBox;

namespace DIP
{
    public partial class Form1 : CForm
    {
        #region Métodos
        #region Método Principal da Janela GUI
        #region Projeções-Seccções
        /// <summary>
        /// Options 0 to 3 give frontal or lateral projections, 4 the mean projection, 5 the axial
        /// integral projection and 6 an oblique section. Any other index matches no branch and the
        /// click does nothing.
        /// </summary>
        private void MenuItemProjecoesSeccoes_Click(object sender, EventArgs e)
        {
            // Any exception raised while opening the stack or processing it ends up in the catch
            // below, which shows only its message.
            try
            {
                int
                    i32OpcaoMenuItem =
                    MensageiroMenuItemWF(sender);
                // Options 0 to 3 share one path and differ only in the enum value and the caption
                // text.
                if (i32OpcaoMenuItem <= 3)
                {
                    // Enum.Parse turns the numeric string into the member with that value, so menu
                    // index 2 becomes the EnumProjecaoDeImagem member whose value is 2. It does
                    // not check that the number names a defined member.
                    EnumProjecaoDeImagem
                        enumProjecao = (EnumProjecaoDeImagem)Enum.Parse(typeof(EnumProjecaoDeImagem), i32OpcaoMenuItem.ToString());
                    // Indices 0 and 1 give the frontal caption and 2 and 3 the lateral one. For
                    // example, index 3 fails the "< 2" test and gives "projeção lateral...".
                    string
                        strProjecao = i32OpcaoMenuItem < 2 ? "projeção frontal..." : "projeção lateral...";
                    // strDlgLeg is built first because szs3_Dlg1Abrir1Salvar0 below copies it as
                    // the open-dialog caption.
                    strDlgLeg = String.Format("Abrir pilha SGI para obter a {0}...", strProjecao);
                    // The three strings are the progress text, the window title (the form's Text)
                    // and the closing question, which repeats the projection kind.
                    szs3_JanExecucaoPadraoFim = new CSzs3D(String.Format("Obtendo a imagem da {0}...", strProjecao),
                        Text,
                        String.Format("A {0} foi criada.\nDeseja salvar o resultado?", strProjecao));
                    // The dialog shows a single labelled value. Its default is "200", offered for
                    // bone ids above 100.
                    szs3_FclfLegLabelValor = new CSzs3D(Text, "Id para Ossos com ids > 100:", "200");
                    // The list of numbers is kept exactly as a single comma-separated string
                    // inside the CSzs3D.
                    szs3_VDLegValores0 = new CSzs3D("Projeções", "34,8,12,14,26,27,36,40,60,75, 90,6,7,5,1");
                    // The open caption and the save caption are filled in that order.
                    szs3_Dlg1Abrir1Salvar0 = new CSzs3D(strDlgLeg, String.Format("Salvar a imagem da {0}", strProjecao));
                    // AbreCriaSGIProcessaESalvaBMP opens the stack, asks for the output name and the
                    // two dialogs, then hands all of them to ProjecaoFrontalOULateral_FcVB.
                    AbreCriaSGIProcessaESalvaBMP(
                        new CSzs3D[] { szs3_Dlg1Abrir1Salvar0, szs3_JanExecucaoPadraoFim, szs3_FclfLegLabelValor, szs3_VDLegValores0 },
                        enumProjecao,
                        ProjecaoFrontalOULateral_FcVB);
                }
                else if (i32OpcaoMenuItem == 4)
                {
                    // Option 4, the mean projection, takes its parameters from an editable table
                    // instead of single fields.
                    strDlgLeg = "Abrir pilha SGI para obtenção da projeção média...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a projeção média solicitada...",
                        Text,
                        "A imagem da projeção média foi criada.\nDeseja salvar o resultado?");
                    // The two strings are the window caption and the table caption.
                    szs3_PlhLegJanTab0 = new CSzs3D("Projeção Média de Pilhas SGI", "Dados da Projeção");
                    // There are three rows of one name and three values. The defaults are origin
                    // (0, 0, 0), extent 256 × 256 × 225 and rotation θ = 30°, ϕ = 0°; the ϕ row
                    // leaves its third cell empty.
                    mts2d_Plh = new string[3, 4] {
                        { "(x0, y0, z0)", "0", "0", "0"},
                        { "(Δx, Δy, Δz)", "256", "256", "225"},
                        { "Ângulos de rotação (θ, ϕ) em graus", "30", "0", "" }
                    };
                    // Only the first column is named; the three value columns have empty headers.
                    strsNomesColunas_Plh = new string[4] { "Parâmetros", "", "", "" };
                    // The column widths are percentages and add up to 55 + 15 + 15 + 15 = 100.
                    vtiLarguraColunaPorCento_Plh = new int[4] { 55, 15, 15, 15 };
                    // AbreECriaSGI runs while this call's arguments are evaluated, so the stack is
                    // opened before ProcessaSGIESalvaBMP starts. Its Projecao_Plh method is then
                    // the work done on the table values.
                    ProcessaSGIESalvaBMP(
                        Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(), mts2d_Plh, strsNomesColunas_Plh, vtiLarguraColunaPorCento_Plh,
                        new fdToCBmp_Plh(
                            AbreECriaSGI(strDlgLeg).Projecao_Plh));
                }
                else if (i32OpcaoMenuItem == 5)
                {
                    // Option 5, the axial integral projection. According to its closing message,
                    // it saves the result next to the phantom under the same name.
                    strDlgLeg = "Abrir pilha SGI para obtenção da projeção integral axial...";
                    // The closing message asks whether to close DIP rather than whether to save.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a projeção integral no sentido axial do fantoma de entrada...",
                        Text,
                        "A projeção integral foi criada no sentido axial do fantoma de entrada.\nA imagem resultante foi salva com o mesmo nome do fantoma, na mesma pasta.\nDeseja fechar o DIP?");
                    // The first string is the save caption and the second the caption of the
                    // gray-level limits.
                    szs3_DlgLegFclfLeg0 = new CSzs3D("Salvar a imagem integral como...", "Limites dos valores de tons de cinza integrados");
                    // The labels and the default values pair up by position: CTMin defaults to 2
                    // and CTMax to 255.
                    szs3_FclfLabels = new CSzs3D("CTMin:", "CTMax:");
                    szs3_FclfValores = new CSzs3D("2", "255");
                    // The three numbers are the widths passed to the input form, packed into a
                    // Point3D.
                    ptr3dLarguras_FclfTextBoxLabel = new Point3D(350, 30, 150);
                    // Here the widths come first, then the bundle of captions, then ProjecaoAxial
                    // of the freshly opened stack as the work.
                    ProcessaSGIESalvaBMP(
                        ptr3dLarguras_FclfTextBoxLabel,
                        Vtszs3_JanExecucaoPadraoFim_DlgLegFclfLeg0_FclfLabels_FclfValores(),
                        new fdToCBmp_CFormFclf(
                            AbreECriaSGI(strDlgLeg).ProjecaoAxial));
                }
                else if (i32OpcaoMenuItem == 6)
                {
                    // Option 6, a section of the phantom cut by an oblique plane.
                    strDlgLeg = "Abrir pilha SGI para obtenção da projeção em uma secção oblíqua do fantoma...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a projeção na secção informada...", 
                        Text,
                        "A imagem da secção foi criada.\nDeseja salvar o resultado?");
                    // The table caption gives the plane as Ax + By + Cz + D = 0.
                    szs3_PlhLegJanTab0 = new CSzs3D("Secção oblíqua em pilhas SGI", "Plano de Corte: Ax + By + Cz + D = 0");
                    // The defaults give normal (0, 0, 1) and point (128, 128, 90). By the
                    // caption's equation that means A = B = 0, C = 1 and D = −(1·90) = −90, which
                    // is the plane z = 90, parallel to the slices.
                    mts2d_Plh = new string[4, 4] {
                        { "(x0, y0, z0)", "0", "0", "0"},
                        { "(Δx, Δy, Δz)", "256", "256", "225"},
                        { "Normal ao Plano (xn, yn, zn)", "0", "0", "1"},
                        { "Ponto do Plano (x, y, z)", "128", "128", "90"}
                    };
                    // The headers and widths are the same as in the mean-projection table.
                    strsNomesColunas_Plh = new string[4] { "Parâmetros", "", "", "" };
                    vtiLarguraColunaPorCento_Plh = new int[4] { 55, 15, 15, 15 };
                    // The same helper as option 4, but the work is Seccao_Plh of the opened stack.
                    ProcessaSGIESalvaBMP(
                        Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(), mts2d_Plh, strsNomesColunas_Plh, vtiLarguraColunaPorCento_Plh,
                        new fdToCBmp_Plh(
                            AbreECriaSGI(strDlgLeg).Seccao_Plh));
                }
            }
            catch (Exception p_e)
            {
                // Only the exception message is shown. The stack trace is dropped and the form
                // stays open.
                MessageBox.Show(String.Format("{0}", p_e.Message));
            }
        }
        #endregion // Projeções-Seccções
        #region Rotações
        /// <summary>
        /// Index 0 rotates one image by any angle. Every other index takes the SGI-stack branch.
        /// </summary>
        private void MenuItemRotacoes_Click(object sender, EventArgs e)
        {
            try
            {
                int
                    i32OpcaoMenuItem =
                    MensageiroMenuItemWF(sender);
                // Single-image rotation uses the BMP helpers and the shared strMensagemSaidaBMP
                // closing text.
                if (i32OpcaoMenuItem == 0)
                {
                    strDlgLeg = "Abrir uma imagem para rotação...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Rotacionando a imagem de entrada...", Text, strMensagemSaidaBMP);
                    // The title, the label and a default of 45 degrees.
                    szs3_FclfLegLabelValor = new CSzs3D("Rotação de uma Imagem em Torno do seu Centro",
                        "Ângulo de Rotação (graus):", "45");
                    // AbreECriaBMP opens the image first. Its Rotacao_Fclf method is then applied
                    // to the angle entered in the form.
                    ProcessaESalvaBMP(
                        Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(),
                        new fdToCBmp_Fclf(
                            AbreECriaBMP(strDlgLeg).Rotacao_Fclf));
                }
                else
                {
                    // Stack rotation, limited by its caption to 90° and its multiples.
                    strDlgLeg = "Abrir uma pilha SGI para rotação...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo da pilha SGI rotacionada de 90º ou múltiplos...", 
                        Text,
                        strMensagemFecharSGI);
                    // One legend, three labels and three defaults. The defaults rotate 90° about x
                    // and leave y and z at 0.
                    szs3_FclfLeg00 = new CSzs3D("Ângulos de Rotação (graus) em Torno de:");
                    szs3_FclfLabels = new CSzs3D("x (coluna):", "y (linha):", "z (fatia):");
                    szs3_FclfValores = new CSzs3D("90", "0", "0");
                    // The stack is opened into a local before the call so the lambda below can
                    // capture it.
                    CFantomaSGI fanRotacao = AbreECriaSGI(strDlgLeg);
                    // ptr3dLarguras_FclfTextBoxLabel is not assigned in this handler. The widths
                    // are whatever value the field last held from another handler.
                    ProcessaESalvaSGI(
                        ptr3dLarguras_FclfTextBoxLabel,
                        Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                        new fdToSgi_Fclf(fclf => fanRotacao.RotacaoOrtogonal(fclf.ToPoint3D())));
                }
            }
            catch (Exception p_e)
            {
                // Failures are reported the same way as in the projection handler.
                MessageBox.Show(String.Format("{0}", p_e.Message));
            }
        }
        #endregion // Rotações
        #region Imprimir
        private void MenuItemImprimir_Click(object sender, EventArgs e)
        {
            try
            {
                // The printing logic is ImprimeImagem, given to the helper as a delegate that
                // takes a string.
                AbreCriaImprimeBMP(new fdToVoid_Str(ImprimeImagem));
            }
            catch (Exception p_e)
            {
                MessageBox.Show(String.Format("{0}", p_e.Message));
            }
        }
        #endregion // Imprimir
        #region Contagens
        /// <summary>
        /// Options 0 to 3 count pixels in BMP images, 4 to 7 and 10 work on SGI stacks, and 8, 9 or
        /// any other index match no branch.
        /// </summary>
        private void MenuItemContagens_Click(object sender, EventArgs e)
        {
            try
            {
                int
                    i32OpcaoMenuItem =
                    MensageiroMenuItemWF(sender);
                // The second boolean is simply index != 0 written as a conditional: index 0 passes
                // false and index 1 passes true. The first boolean is always false here.
                if (i32OpcaoMenuItem < 2)
                    AbreCriaBMPProcessaESalvaTXT(
                        false, (i32OpcaoMenuItem == 0 ? false : true),
                        new fdToVoid_2BoolStr(ContaPixelsBMP));
                else if (i32OpcaoMenuItem < 4)
                    AbreCriaBMPsProcessaESalvaTXT(
                        false, (i32OpcaoMenuItem == 2 ? false : true),
                        new fdToVoid_2BoolArray1DStr(ContaPixelsBMPs));
                else if (i32OpcaoMenuItem == 4)
                    AbreCriaSGIProcessaESalvaTXT(
                        false,
                        new fdToVoid_BoolStr(CriaSGIESalvaTextoIdContagemFrequencia_Str));
                else if (i32OpcaoMenuItem == 5)
                {
                    // Option 5 counts the voxels holding one id inside a box.
                    strDlgLeg = "Abrir pilha SGI para contagem de ocorrências de um dado id...";
                    // The closing text holds {0} and {1} placeholders, for the id and the count
                    // named in it.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Contando Id solicitado na região delimitada...",
                        Text,
                        "Nº de voxels com Id {0} na região delimitada = {1}.\nDeseja fechar o aplicativo?");
                    szs3_PlhLegJanTab0 = new CSzs3D(Text, "Dados da Região 3D");
                    // The defaults are a box at (0, 0, 0) of 256 × 256 × 256 and the counted id
                    // 10. The "-" cells fill the unused columns of the id row.
                    mts2d_Plh = new string[3, 4] {
                        { "Localização da Região", "0", "0", "0"},
                        { "Dimensões da Região", "256", "256", "256"},
                        { "IdContado", "10", "-", "-" }
                    };
                    // The headers name what each value column means: columns, rows and slices.
                    strsNomesColunas_Plh = new string[4] { "Nome", "Colunas", "Linhas", "Fatias" };
                    // ProcessaESalvaINFO takes no column widths, unlike the table helpers above.
                    // The work is ContaId_Regiao3D_Plh of the opened stack.
                    ProcessaESalvaINFO(
                        Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(), mts2d_Plh, strsNomesColunas_Plh,
                        new fdToInt_PlhOutByte(
                            AbreECriaSGI(strDlgLeg).ContaId_Regiao3D_Plh));
                }
                else if (i32OpcaoMenuItem == 6)
                {
                    // Option 6 needs an open caption and a save caption, so both are set here
                    // rather than strDlgLeg.
                    szs3_Dlg1Abrir1Salvar0 = new CSzs3D("Abrir a pilha SGI contendo os ids de interesse...",
                        "Salvar arquivo TXT das contagens e localiizações como...");
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo os volumes contendos os ids e realizando contagens de voxels/id...",
                        Text,
                        "O arquivo TXT com as contatens e localizações foi salvo.\nDeseja fechar o aplicativo?");
                    // The ids are typed into one text field, separated by spaces. The default
                    // lists five ids.
                    szs3_FclfLegLabelValor = new CSzs3D("Contagem e Localização Min e Max de Regiões 3D",
                        "Ids (separados por espaço):",
                        "111 112 113 120 124");
                    // The widths given to this input form are larger than those of the other
                    // single-field forms in this handler.
                    ptr3dLarguras_FclfTextBoxLabel = new Point3D(500, 300, 150);
                    // Unlike the branches above, the stack is not opened here; the helper gets the
                    // captions and SalvaTextoIdsContagensLocalizacoesMinMax as its work.
                    AbreCriaSGIProcessaESalvaTXT(
                        ptr3dLarguras_FclfTextBoxLabel,
                        Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor(),
                        new fdToVoid_Fclf2Str(
                                SalvaTextoIdsContagensLocalizacoesMinMax));
                }
                else if (i32OpcaoMenuItem == 7)
                {
                    // Option 7 writes a text report next to the stack, according to its closing
                    // message.
                    szs3_DlgLeg00 = new CSzs3D("Abrir a pilha SGI para obter informações a serem salvas em arquivo TXT...");
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo informações...",
                        Text, 
                        "As informações foram salvas em um arquivo TXT na mesma pasta do SGI.\nDeseja fechar o programa?");
                    // The voxel edge is written with a comma as the decimal mark; "0,12" means
                    // 0.12 cm per voxel side, the same on the three axes.
                    szs3_FclfLegLabelValor = new CSzs3D("Dimensões dos voxels em cm", "Aresta dos voxels (cm):", "0,12");
                    // The same widths are set again in option 10.
                    ptr3dLarguras_FclfTextBoxLabel = new Point3D(300, 30, 150);
                    AbreCriaSGIProcessaESalvaTXT(
                        ptr3dLarguras_FclfTextBoxLabel,
                        Vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor(),
                        new fdToVoid_FclfStr(
                            SalvaTextoIdContagemVolumeLocalizacoesMinMax_Fclf));
                }
                else if (i32OpcaoMenuItem == 10)
                {
                    // Option 10's closing text has a {0} placeholder for where the data was saved.
                    szs3_DlgLeg00 = new CSzs3D("Abrir a pilha SGI para obter informações a serem salvas em arquivo TXT...");
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo informações...",
                        Text,
                        "Dados salvos em {0}.\nDeseja fechar o programa?");
                    // The single value is the id whose same-id neighbours are counted. It defaults
                    // to 99.
                    szs3_FclfLegLabelValor = new CSzs3D("Frenquências de vizinhos com mesmo id que IdContado", "IdContado:", "99");
                    ptr3dLarguras_FclfTextBoxLabel = new Point3D(300, 30, 150);
                    // It uses the same helper and caption bundle as option 7; only the work
                    // delegate differs.
                    AbreCriaSGIProcessaESalvaTXT(
                        ptr3dLarguras_FclfTextBoxLabel,
                        Vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor(),
                        new fdToVoid_FclfStr(
                            SalvaTextoIdContagem_XYZFreqVizMesmoId));
                }
            } 
            catch (Exception p_e)
            {
                // Failures are reported the same way as in the projection handler.
                MessageBox.Show(String.Format("{0}", p_e.Message));
            }
        }
        #endregion // Contagens
        #region Visualizações
        /// <summary>
        /// Indices below N_VisualBMP open BMP or SGI viewers, indices from there up to 11 open GIF
        /// viewers, and 12 to 16, 20 to 22 and 30 to 36 open specific windows. Any other index
        /// returns without doing anything.
        /// </summary>
        private void MenuItemVisualizacoes_Click(object sender, EventArgs e)
        {
            try
            {
                // The else-if chain depends on its order. The GIF test "< 12" only catches what
                // the "< N_VisualBMP" test let through.
                int
                    i32OpcaoMenuItem =
                    MensageiroMenuItemWF(sender);
                // VisualBMP
                if (i32OpcaoMenuItem < (int)EnumVisualBMP.N_VisualBMP)
                {
                    // The same numeric parse as in the projection handler. It is safe from range
                    // errors here because the index is already below N_VisualBMP.
                    EnumVisualBMP
                        enumModo = (EnumVisualBMP)Enum.Parse(typeof(EnumVisualBMP), i32OpcaoMenuItem.ToString());
                    // XYZ_MOVEL opens its own window without a mode. Every other mode opens the
                    // SGI viewer with that mode.
                    if (enumModo == EnumVisualBMP.XYZ_MOVEL)
                        FormasWF_RENVOTRA(EnumMinhasJanelasWF.JanGUI_VisualBMP);
                    else
                        FormasWF_RENVOTRA(EnumMinhasJanelasWF.JanGUI_VisualSGI, enumModo);
                }
                else if (i32OpcaoMenuItem < 12)
                {
                    // Index 11 gives the fixed GIF mode and every other index that reaches here
                    // gives the moving one.
                    EnumVisualBMP
                        enumModo = (i32OpcaoMenuItem == 11) ?
                        EnumVisualBMP.XYZ_GIF_FIXO : EnumVisualBMP.XYZ_GIF_MOVEL;
                    FormasWF_RENVOTRA(EnumMinhasJanelasWF.JanGUI_VisualGIF, enumModo);
                }
                // VisualizaCFantomaBASE
                else if (i32OpcaoMenuItem == 12)
                    FormasWPF_RENVOTRA(EnumMinhasJanelasWPF.JanGUI_VisualCFantomaBASE_0);
                else if (i32OpcaoMenuItem == 13)
                    FormasWPF_RENVOTRA(EnumMinhasJanelasWPF.JanGUI_VisualCFantomaBASE_1);
                else if (i32OpcaoMenuItem == 14)
                    FormasWPF_RENVOTRA(EnumMinhasJanelasWPF.JanGUI_VisualCFantomaBASE_2);
                else if (i32OpcaoMenuItem == 15)
                    FormasWPF_RENVOTRA(EnumMinhasJanelasWPF.JanGUI_VisualCFantomaBASE_3);
                else if (i32OpcaoMenuItem == 16)
                    FormasWPF_RENVOTRA(EnumMinhasJanelasWPF.JanGUI_VisualCFlongas);
                // Visualization Toolkit
                else if (i32OpcaoMenuItem == 20)
                    AbreVisualizaCFantomaBASE(EnumMinhasJanelasWF.JanGUI_VisualVTKFantoma2BaseVTK);
                else if (i32OpcaoMenuItem == 21)
                    AbreVisualizaCFantomaBASE(EnumMinhasJanelasWF.JanGUI_VisualVTKFantoma3BaseVTK);
                else if (i32OpcaoMenuItem == 22)
                    FormasWPF_RENVOTRA(EnumMinhasJanelasWPF.JanGUI_VisualVTKFantomaOrgaos);
                // Visualizações 3D
                else if (i32OpcaoMenuItem == 30)
                    FormasWF_RENVOTRA(EnumMinhasJanelasWF.JanGUI_Polygonize, EnumVisualBMP.XYZ_FIXO);
                else if (i32OpcaoMenuItem == 31)
                    FormasWF_RENVOTRA(true, true, EnumMinhasJanelasWF.JanGUI_VisualBuild3D);
                else if (i32OpcaoMenuItem == 32)
                    FormasWF_RENVOTRA(true, false, EnumMinhasJanelasWF.JanGUI_VisualBuild3DTriangle);
                else if (i32OpcaoMenuItem == 33)
                    FormasWF_RENVOTRA(false, true, EnumMinhasJanelasWF.JanGUI_VisualBuild3D);
                else if (i32OpcaoMenuItem == 34)
                    FormasWF_RENVOTRA(false, false, EnumMinhasJanelasWF.JanGUI_VisualBuild3DTriangle);
                else if (i32OpcaoMenuItem == 35)
                    FormasWF_RENVOTRA(EnumMinhasJanelasWF.JanGUI_Posicionador_6dof);
                else if (i32OpcaoMenuItem == 36)
                    FormasWF_RENVOTRA(EnumMinhasJanelasWF.JanGUI_Projecao2D);
                // N_Visuals
                else return;
            }
            catch
            {
                // The bare throw rethrows the same exception with its stack intact, so errors here
                // reach the caller. The other handlers in this file show a message box instead.
                throw;
            }
        }
        #endregion // Visualizações
        #region Transformações de Contraste
        /// <summary>
        /// This handler has no try block, so an exception from opening or processing leaves it
        /// unhandled here.
        /// </summary>
        private void MenuItemTransformacoesCT_Click(object sender, EventArgs e)
        {
            int
                i32OpcaoMenuItem =
                MensageiroMenuItemWF(sender);
            // This is the default open caption for every option. Options 6 and 7 replace it before
            // using it.
            strDlgLeg = "Abrir pilha SGI de imagens...";
            // ImgGUI
            if (i32OpcaoMenuItem == 0)
                FormasWF_RENVOTRA(EnumMinhasJanelasWF.JanGUI_Img);
            // Negativo
            else if (i32OpcaoMenuItem == 1)
            {
                // Option 1 takes no parameters; Negativo of the opened stack is the work.
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha de imagens negativas...",
                    Text,
                    strMensagemFecharSGI);
                ProcessaESalvaSGI(
                    szs3_JanExecucaoPadraoFim,
                    new fdToSgi(
                        AbreECriaSGI(strDlgLeg).Negativo));
            }
            // TransLinear 2D
            else if (i32OpcaoMenuItem == 2)
            {
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha de imagens expandindo linearmente os tons de cinza fatia a fatia...",
                    Text,
                    strMensagemFecharSGI);
                // Passing false goes with the slice-by-slice caption above, and true in option 3
                // goes with the three-dimensional one. Both use TransLinear of the opened stack.
                ProcessaESalvaSGI(false,
                    szs3_JanExecucaoPadraoFim,
                    new fdToSgi_Bool(
                        AbreECriaSGI(strDlgLeg).TransLinear));
            }
            // TransLinear 3D
            else if (i32OpcaoMenuItem == 3)
            {
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha de imagens expandindo linearmente os tons tridimensionalmente...",
                    Text,
                    strMensagemFecharSGI);
                // The same call as option 2 except for the flag.
                ProcessaESalvaSGI(true,
                    szs3_JanExecucaoPadraoFim,
                    new fdToSgi_Bool(
                        AbreECriaSGI(strDlgLeg).TransLinear));
            }
            // Translog
            else if (i32OpcaoMenuItem == 4)
            {
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI de imagens transformadas pela Log...",
                    Text,
                    strMensagemFecharSGI);
                // The single parameter c defaults to 1.
                szs3_FclfLegLabelValor = new CSzs3D("Transformação Log", "c:", "1");
                // The radio group asks whether to follow the log filter with a linear expansion of
                // the gray tones.
                szs3_CrbJanGrp0 = new CSzs3D("Modo de Execução", "Usar o filtro LOG seguido de uma expansão LINEAR dos Tons de Cinza?");
                // The two button captions, in the order they are offered.
                strsLegsRadioButton = new string[2] { "Sim", "Não" };
                // The helper receives the caption bundle, the button captions and
                // TransLog_FclfCrb, which reads both the value and the radio choice.
                ProcessaESalvaSGI(
                    Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbJanGrp0(), strsLegsRadioButton,
                    new fdToSgi_FclfCrb(
                        AbreECriaSGI(strDlgLeg).TransLog_FclfCrb));
            }
            // TransPotencial
            else if (i32OpcaoMenuItem == 5)
            {
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha de imagens transformadas pela Potencial...",
                    Text,
                    strMensagemFecharSGI);
                // The caption states the mapping s = c·r^gama with both parameters above zero.
                // With the defaults c = 1 and gama = 2.5, a tone r = 4 would give 1·4^2.5 = 32.
                szs3_FclfLegLabelValor = new CSzs3D("Parâmetros para s = c*r^gama (> 0)");
                szs3_FclfLeg00 = new CSzs3D("Transformação Potencial");
                szs3_FclfLabels = new CSzs3D("c:", "gama:");
                // The decimal value is written with a comma, as in "2,5".
                szs3_FclfValores = new CSzs3D("1", "2,5");
                // The bundle named here takes the legend, the labels and the values. No widths are
                // passed in this overload.
                ProcessaESalvaSGI(
                    Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                    new fdToSgi_Fclf(
                        AbreECriaSGI(strDlgLeg).TransPotencial_Fclf));
            }
            // parametrizável de 3 funções: T3FL
            else if (i32OpcaoMenuItem == 6)
            {
                // Option 6 sets its own open caption in place of the default.
                strDlgLeg = "Abrir a pilha SGI de imagens para transformação com três funções lineares...";
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha de imagens transformadas pelas três Funções Lineares...",
                    Text,
                    strMensagemFecharSGI);
                // The table holds the two break points (r1, s1) and (r2, s2).
                szs3_PlhLegJanTab0 = new CSzs3D("Transformação 3FL", "Pontos (r1, s1) e (r2, s2)");
                // The default break points are (89, 0) and (136, 255). They spread the 47 input
                // tones from 89 to 136 over the full 0 to 255 output range.
                mts2d_Plh = new string[2, 2] {
                        { "89",  "0" },
                        {"136", "255"}
                    };
                // Column r holds the input tones and column s the output tones.
                strsNomesColunas_Plh = new string[2] { "r", "s" };
                ProcessaESalvaSGI(
                    Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(), mts2d_Plh, strsNomesColunas_Plh,
                    new fdToSgi_Plh(
                        AbreECriaSGI(strDlgLeg).Trans3FLinear_Plh));
            }
            // parametrizável de 3 funções: T3FL reduzindo o número de tons de cinza até n
            else if(i32OpcaoMenuItem == 7)
            {
                // Option 7 uses the same break points plus an output tone count.
                strDlgLeg = "Abrir a pilha SGI de imagens para transformação...";
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha de imagens transformadas pelas três funções lineares (reduzindo até n tons de cinza)...",
                    Text,
                    strMensagemFecharSGI);
                // The number of output gray tones defaults to 4.
                szs3_FclfLegLabelValor = new CSzs3D("Transformação 3FL", "Nº de Tons de Cinza na Saída:", "4");
                // Both the single-value form and the table are set, because the work method reads
                // both.
                szs3_PlhLegJanTab0 = new CSzs3D("Transformação 3FL", "Pontos (r1, s1) e (r2, s2)");
                mts2d_Plh = new string[2, 2] {
                        { "89",  "0" },
                        {"136", "255"}
                    };
                strsNomesColunas_Plh = new string[2] { "r", "s" };
                // The bundle joins the value caption and the table caption. Trans3FLinear_FclfPlh
                // receives both inputs.
                ProcessaESalvaSGI(
                    Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0(), mts2d_Plh, strsNomesColunas_Plh,
                    new fdToSgi_FclfPlh(
                        AbreECriaSGI(strDlgLeg).Trans3FLinear_FclfPlh));
            }
            // N_TransCT
            else return;
            // This resets the cursor after any of options 0 to 7. An unknown index returns before
            // reaching this line.
            if (this.Cursor != Cursors.Default)
                this.Cursor = Cursors.Default;
        }
        #endregion // Transformações de Contraste
        #region Equalizações
        /// <summary>
        /// Index 0 equalizes one image, 1 and 2 open windows, 3 and 4 equalize SGI stacks, and
        /// other indices return.
        /// </summary>
        private void MenuItemEqualizacaoHistograma_Click(object sender, EventArgs e)
        {
            int
                i32OpcaoMenuItem =
                MensageiroMenuItemWF(sender);
            if (i32OpcaoMenuItem == 0)
            {
                // This branch sets open and save captions instead of strDlgLeg, because no image
                // is opened in this handler.
                szs3_Dlg1Abrir1Salvar0 = new CSzs3D("Abrir uma imagem para equalização do seu histograma...", "Salvar a imagem equalizada como...");
                szs3_JanExecucaoPadraoFim = new CSzs3D("Equalizando o histograma a imagem de entrada...", Text, strMensagemSaidaBMP);
                // The work is the static CBitmap.EqualizacaoHistograma, so the helper itself
                // supplies the image opened with the caption above.
                ProcessaESalvaBMP(
                    Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim(),
                    new fdToCBmp_CBmp(CBitmap.EqualizacaoHistograma));
            }
            else if (i32OpcaoMenuItem == 1)
                FormasWF_RENVOTRA(EnumMinhasJanelasWF.JanGUI_Hist);
            else if (i32OpcaoMenuItem == 2)
                FormasWF_RENVOTRA(EnumMinhasJanelasWF.JanGUI_ImgEqui);
            else if (i32OpcaoMenuItem < 5)
            {
                strDlgLeg = "Abrir uma pilha SGI de imagens para equalização do seu histograma...";
                // Index 3 gets the 2D caption and index 4 the 3D one.
                szs3_JanExecucaoPadraoFim = new CSzs3D(
                    (i32OpcaoMenuItem == 3) ? "Obtendo a pilha de imagens com equalização 2D..." :
                    "Obtendo a pilha de imagens com equalização 3D...", Text, strMensagemFecharSGI);
                // Index 3 passes false and index 4 passes true, matching the 2D and 3D captions.
                // Any index that reaches here and is not 3 passes true.
                ProcessaESalvaSGI((i32OpcaoMenuItem == 3) ? false : true,
                    szs3_JanExecucaoPadraoFim,
                    new fdToSgi_Bool(
                        AbreECriaSGI(strDlgLeg).EqualizacaoHistograma));
            }
            else return;
        }
        #endregion // Equalizações
        #region Funcoes Estatisticas
        private void MenuItemFuncoesEstatisticas_Click(object sender, EventArgs e)
        {
            // The index is declared first and assigned on the next statement; the effect is the
            // same as the combined form used elsewhere.
            int
                i32OpcaoMenuItem;
            i32OpcaoMenuItem = MensageiroMenuItemWF(sender);
            // Index 0 computes a standard-deviation image over a neighbourhood. Every other index
            // opens the MatFE3 window.
            if (i32OpcaoMenuItem == 0)
            {
                strDlgLeg = "Abrir uma imagem para obter a imagem do desvio-padrão da média...";
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a imagem solicitada...", Text, strMensagemSaidaBMP);
                szs3_FclfLeg00 = new CSzs3D("Desvio-Padrão: Dimensões da Vizinhança");
                // The two labels take the neighbourhood size. It defaults to 3 columns by 3 rows.
                szs3_FclfLabels = new CSzs3D("Nº de Colunas:", "Nº de Linhas:");
                szs3_FclfValores = new CSzs3D("3", "3");
                // The widths for this form are set here, before the call that passes them.
                ptr3dLarguras_FclfTextBoxLabel = new Point3D(450, 40, 180);
                // AbreECriaBMP opens the image first. DesvioPadraoMedida then reads the
                // neighbourhood size entered in the form.
                ProcessaESalvaBMP(
                        ptr3dLarguras_FclfTextBoxLabel,
                        Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                        new fdToCBmp_Fclf(
                            AbreECriaBMP(strDlgLeg).DesvioPadraoMedida));
            }
            else FormasWF_RENVOTRA(EnumMinhasJanelasWF.JanGUI_MatFE3);
        }
        #endregion // Funcoes Estatisticas
        #region Operacoes logicas
        private void MenuItemOperacoesLogicas_Click(object sender, EventArgs e)
        {
            int
                i32OpcaoMenuItem =
                MensageiroMenuItemWF(sender);
            // Index 0 gives an image negative, 1 and 2 open the AND/OR window, and 10 combines two
            // SGI stacks. Indices 3 to 9 and any other value do nothing.
            if (i32OpcaoMenuItem == 0)
            {
                strDlgLeg = "Abrir uma imagem para o seu negativo...";
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo o negativo da imagem de entrada...", Text, strMensagemSaidaBMP);
                // The negative needs no parameters; OperacaoLogicaNOT of the opened image is the
                // work.
                ProcessaESalvaBMP(
                    szs3_JanExecucaoPadraoFim,
                    new fdToCBmp(
                        AbreECriaBMP(strDlgLeg).OperacaoLogicaNOT));
            }
            else if (i32OpcaoMenuItem < 3) FormasWF_RENVOTRA(EnumMinhasJanelasWF.JanGUI_OperacaoLogicaAND_OR, (i32OpcaoMenuItem == 1) ? EnumOperacoesLogicas.AND : EnumOperacoesLogicas.OR);
            else if (i32OpcaoMenuItem == 10)
            {
                // The two open captions are for the receiver stack first and the mask second.
                szs3_Dlg2Abrir0 = new CSzs3D("Abrir a pilha SGI do fantoma receptor...",
                    "Abrir a pilha SGI da máscara...");
                szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI resultante da operação receptor AND máscara...",
                    Text,
                    "A pilha SGI resultante do operação operação receptor AND máscara foi criada.\nDeseja salvá-la?");
                // This helper opens both stacks itself, combines them with AND and offers to save
                // the result, so no stack is opened in this handler.
                AbreCriaDoisSGIsProcessaESalvaSGI(
                    EnumOperacoesLogicas.AND,
                    Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim());
            }
        }
        #endregion // Operacoes logicas
        #endregion
        #endregion // Métodos
    }
}
