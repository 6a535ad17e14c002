/*
 * Routes each click on an item of the Estudos menu to one workflow for building or processing
 * phantoms and images. The handler gets an integer code for the clicked item and tests it against
 * EMenu1 values, grouped by numeric range. Each branch fills shared form fields with dialog
 * captions, a progress text, a window title, an end prompt and default input values. These fields
 * are the szs3_/szs4_ bundles, listaEntrada_Plh, mts2d_Plh, strsNomesColunas_Plh, strDlgLeg and
 * ptr3dLarguras_FclfTextBoxLabel. The branch then calls a generic Abre/Cria/Processa/Salva driver
 * with the Vt… bundle built from those fields and a handler delegate. The fields are always
 * assigned before the call that bundles them, and the cursor is reset to the default at the end.
 */
using System;
using System.Collections;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using QualaLor;

namespace DIP
{
    public partial class Form1 : CForm
    {
// Estudos //  
        private void MenuItemEstudos_Click(object sender, EventArgs e)
        {
            // The code comes from MensageiroMenuItemWF for the clicked item. Every later test
            // compares it with an EMenu1 member cast to int. A code that matches no branch does
            // nothing except the cursor reset at the end.
            int iEvento = MensageiroMenuItemWF(sender);
            // Message title used only by some branches: with a form Text of "X" it becomes
            // "Estudos: X". Other branches pass Text directly as the title.
            string strTituloMensagens = "Estudos: " + Text;

            // Range tests split the codes into groups: below 10, 10 to 99, 100 to 109, 110 to 189,
            // one exact dosimetry code, then 190 to 249. The exact test sits after the below-190
            // range, so it can only be reached if that code is 190 or more. Codes of 250 and above
            // fall through with no action.
            if (iEvento < 10)
            {
                // Dose study over an organ of an input phantom. It is the only branch here that
                // uses the four-string CSzs4D bundles.
                if (iEvento == (int)EMenu1._FantomaSGI_OrgaosASeremDoseados)
                {
                    // Four captions, one for each file dialog, shown in this order: the input
                    // phantom, the AP image stack, the PA image stack and the AP stack of the
                    // sources. The step numbers "1 de 4" to "4 de 4" must stay in step with that
                    // order.
                    szs4_Dlg4Abrir = new CSzs4D("Passo 1 de 4: Abrir o fantoma SGI de entrada...",
                                    "Passo 2 de 4: Abrir a pilha SGI de imagens AP...",
                                    "Passo 3 de 4: Abrir a pilha SGI de imagens PA...",
                                    "Passo 4 de 4: Abrir a pilha SGI de imagens AP das fontes...");
                    // Progress text, window title and the shared strMensagemFecharSGI end prompt.
                    // The progress text says the results go to a DAT text file.
                    szs4_JanExecucaoPadraoFim0 = new CSzs4D("Obtendo informações e salvando-as em arquivo de texto DAT...",
                                                            strTituloMensagens, strMensagemFecharSGI);
                    // Vtszs4_Dlg4Abrir_JanExecucaoPadraoFim0 packs the two CSzs4D fields just set.
                    // The driver is given Radioiodoterapia2 as the handler that does the
                    // processing.
                    AbreCriaQuatroSGIsProcessaESalvaSGIsDATs(Vtszs4_Dlg4Abrir_JanExecucaoPadraoFim0(), Radioiodoterapia2);
                }
                else if (iEvento == (int)EMenu1._PilhaSGI_Adiciona3Sementes)
                {
                    // Two captions: the first for the open dialog of the phantom stack, the second
                    // for the save dialog of the stack carrying the organ, VOI, seed and
                    // central-voxel ids.
                    szs3_Dlg1Abrir1Salvar0 = new CSzs3D("Abrir a pilha SGI do fantoma para adição das sementes...", "Salvar a pilha SGI do fantoma com os ids do órgão, do VOI, das sementes e dos voxels centrais...");
                    // Progress text, title and a yes/no end prompt asking whether to close the
                    // program after saving.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Apagando ids desnecessários, cortando o volume que contém o órgão e distribuindo as sementes...", Text, "A pilha SGI com o órgão e as sementes foi salva.\nDeseja fechar o DIP?");
                    // Title and legend for the table window in which the defaults below can be
                    // edited before processing.
                    szs3_PlhLegJanTab0 = new CSzs3D(Text, "Dados do órgão e da fonte");
                    // Each CLinhaWF row is a label plus a default string of numbers separated by
                    // spaces. Following the labels, "39 50 100 150" gives the organ, VOI, seed and
                    // central-voxel ids in that order. "15 3 5 5 7" gives 15 seeds, 3 voxels per
                    // seed and a 5×5×7 neighbourhood. The last two rows give a VOI offset of 0 0 0
                    // pixels and 100 % of each organ dimension.
                    listaEntrada_Plh = new ArrayList(4)
                    {
                        new CLinhaWF("Ids do órgão, do VOI, das sementes e do voxel central:", "39 50 100 150"),
                        new CLinhaWF("Nº de sementes, Nº de voxels/semente e dimensões do volume da vizinhança:", "15 3 5 5 7"),
                        new CLinhaWF("Nº de pixels da localização do VOI em relação à do órgão:", "0 0 0" ),
                        new CLinhaWF("% das dimensões do volume do órgão usadas no VOI:", "100 100 100")
                    };
                    // Headers of the two table columns: the row label and its data string.
                    strsNomesColunas_Plh = new string[] { "Nome", "Dados" };
                    // FonteBraquiterapia_MC_Plh receives the table rows. The order of the four
                    // rows is therefore part of what the handler reads.
                    AbreCriaProcessaESalvaSGI(Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0(), listaEntrada_Plh, strsNomesColunas_Plh, FonteBraquiterapia_MC_Plh);
                }
                else if (iEvento == (int)EMenu1._PilhaSGIFDPU_FonteBraqli_Addf)
                {
                    strDlgLeg = "Abrir pilha SGI contendo o fantoma da fonte braquiterápica...";
                    // The end prompt says the text file holds coordinates indexed from 2.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo as posições dos voxels centrais das sementes...", Text, "O arquivo de texto foi salvo\ncom coordenadas indexadas de 2 (Fortran + EGS).\nDeseja fechar o DIP?");
                    // Legend, label and default value of a one-field input form. The default
                    // central-voxel id "150" is the same as the fourth id in the table defaults of
                    // the other brachytherapy branches.
                    szs3_FclfLegLabelValor = new CSzs3D("Fantoma de fonte para braquiterapia", "Id do voxel central das sementes:", "150");
                    // Arguments are evaluated left to right, so the bundle is built first.
                    // AbreECriaSGI(strDlgLeg) then opens the stack, and the delegate is bound to
                    // the object it returns before ProcessaSGIESalvaTXT runs.
                    ProcessaSGIESalvaTXT(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaSGI(strDlgLeg).CriaESalvaArquivoFonteBraquiterapia_Fclf );
                }
                else if (iEvento == (int)EMenu1._SGIsFDPU_FonteBraqliBlocos_CentrosVizinhancas_MC_VOISeparado)
                {

                    // Open and save captions for the per-VOI variant. The output file again holds
                    // central-voxel coordinates indexed from 2.
                    szs3_Dlg1Abrir1Salvar0 = new CSzs3D("Abrir a pilha SGI para obter as posições dos voxels centrais por VOI...",
                                      "Salvar o arquivo TXT com as coordenadas dos voxels centrais indexadas de 2 (Fortran + EGS)....");
                    // The end prompt keeps a {0} slot for the number of blocks saved. It is stored
                    // unformatted here.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo as posições dos voxels centrais das sementes para o VOI atual...",
                                      Text, "O arquivo TXT foi salvo com {0} blocos.\nDeseja fechar o DIP?");
                    szs3_PlhLegJanTab0 = new CSzs3D(Text, "Dados do órgão e da fonte");
                    // Three table rows. The third, "1 0,12", is a step of 1 pixel and a cubic
                    // voxel edge of 0,12 cm, written with a comma as the decimal mark like the
                    // other fractional defaults in this handler.
                    listaEntrada_Plh = new ArrayList(3)
                    { new CLinhaWF("Ids do órgão, do VOI, das sementes e do voxel central:", "39 50 100 150"),
                      new CLinhaWF("Nº de sementes, Nº de voxels/semente e dimensões do volume da vizinhança:", "15 3 5 5 7"),
                      new CLinhaWF("Nº de pixels do passo na direção escolhida e aresta do voxel cúbico do fantoma (cm):", "1 0,12" )
                    };
                    // Same two-column header layout as the other table-driven branches.
                    strsNomesColunas_Plh = new string[] { "Nome", "Dados" };
                    // Only the separate-VOI variant passes EnumTipoColecaoRadioButton.FacesVoi. The
                    // max-VOI variant below uses the overload without it, with the same
                    // FonteBraquiterapiaBlocos_MC_Plh handler.
                    AbreCriaSGIsProcessaESalvaTXT(Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0(), EnumTipoColecaoRadioButton.FacesVoi,
                                                    listaEntrada_Plh, strsNomesColunas_Plh, FonteBraquiterapiaBlocos_MC_Plh);
                }
                else if (iEvento == (int)EMenu1._SGIsFDPU_FonteBraqliBlocos_CentrosVizinhancas_MC_VOIMax)
                {

                    // Open and save captions for the variant that places N seeds in a single VOI.
                    szs3_Dlg1Abrir1Salvar0 = new CSzs3D("Abrir a pilha SGI para obter as posições dos voxels centrais de N sementes em um VOI...",
                                          "Salvar o arquivo TXT com as coordenadas dos voxels centrais indexadas de 2 (Fortran + EGS)....");
                    // Unlike the per-VOI branch, this end prompt has no placeholder.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo as posições dos voxels centrais das sementes no VOI com o nº de sementes atual...",
                                      Text, "O arquivo TXT foi salvo.\nDeseja fechar o DIP?");
                    szs3_PlhLegJanTab0 = new CSzs3D(Text, "Dados do órgão e da fonte");
                    // Second and third rows differ from the per-VOI branch. "5 5 7" is the
                    // neighbourhood around one seed. Going by its label, "3 11 1 40" means 3
                    // voxels per seed, 11 seeds at the start, 1 more seed per step and at most 40
                    // steps.
                    listaEntrada_Plh = new ArrayList(3)
                    { new CLinhaWF("Ids do órgão, do VOI, das sementes e do voxel central:", "39 50 100 150"),
                      new CLinhaWF("Dimensões do volume da vizinhança envolvendo uma semente:", "5 5 7"),
                      new CLinhaWF("Nº de voxels/semente, nº inicial de sementes, nº adicional de sementes por passo e nº máximo de passos", "3 11 1 40" )
                    };
                    // Column headers for the two-column table.
                    strsNomesColunas_Plh = new string[] { "Nome", "Dados" };
                    AbreCriaSGIsProcessaESalvaTXT(Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0(), listaEntrada_Plh, strsNomesColunas_Plh, FonteBraquiterapiaBlocos_MC_Plh);
                }
                else if (iEvento == (int)EMenu1._TxtsTrocaNomes)
                {
                    // Two open dialogs: the first selects all catalog files to rename, the second
                    // a file whose name is the pattern for the outputs.
                    szs3_Dlg2Abrir0 = new CSzs3D("Selecionar e abrir todos os arquivos do catálogo ECSpectra para mudança dos nomes...",
                                          "Abrir o arquivo com o exemplo do nome para os arquivos de saída...");
                    // Progress text, title and end prompt for the renaming run.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Trocando os nomes dos arquivos de entrada...", Text, "Os arquivos TXT foram salvos.\nDeseja fechar o DIP?");
                    // TrocaNomesArquivosTXT is the handler that does the renaming of the opened
                    // text files.
                    AbreTXTsTrocaNomesESalvaTXTs(Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim(), TrocaNomesArquivosTXT);
                }
            }
            else if (iEvento < 100)
            {
                // Each synthetic-phantom study has a pair of menu items, one with and one without
                // the _F suffix. Both run the same code and differ only in bFactorF.
                if (iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_EnergiaDepositada ||
                    iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_EnergiaDepositada_F)
                {
                    // bFactorF is true for the item without the _F suffix and false for the _F
                    // item. The same rule holds in every paired branch below.
                    bool bFactorF = iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_EnergiaDepositada;
                    // Three output files are announced, one per view: axial XY, sagittal YZ and
                    // coronal XZ.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo fantomas sintéticos com base na ENERGIA DEPOSITADA (MeV)...",
                           Text, "Foram salvos 3 arquivos com base na ENERGIA DEPOSITADA:\nVistas Axial (XY), Sagital (YZ) e Coronal (XZ).\nDeseja FECHAR O PROGRAMA?");
                    // Three captions in order: open the input SGI phantom, open the text file with
                    // energy per voxel, and type a base name for the output SGI files.
                    szs3_Dlg2Abrir1Salvar = new CSzs3D("Abrir o fantoma SGI de entrada...",
                                                       "Abrir o arquivo de TEXTO com a distribuição de energia/voxel...",
                                                       "Digite um nome BASE para os arquivos SGI de saída...");
                    // Legend of the limits table, noting that offsets start at 0, and its window
                    // title.
                    szs3_PlhLegJanTab0 = new CSzs3D("Pontos limites (offset min = 0)", "Dimensões do Bloco Cortado");
                    // Column 0 of each row is its label; columns 1 to 3 are column, row and slice.
                    // The end point is inclusive, so 0…519, 0…207 and 0…787 give a block of
                    // 520×208×788 voxels. The third row gives minimum id 2, maximum id 255 and a
                    // voxel edge of 0,12 cm.
                    mts2d_Plh = new string[3, 4] { { "Inicial", "0", "0", "0" }, { "Final Inclusive", "519", "207", "787" },
                                                { "Ids Min/Max/ArestaVoxel(cm)", "2", "255", "0,12" } };
                    // Four headers, matching the four cells of each mts2d_Plh row.
                    strsNomesColunas_Plh = new string[] { "Pontos", "Coluna", "Linha", "Fatia" };
                    // The integer picks the quantity mapped by FantomasSinteticosMCEs_Plh. The
                    // branches pass 1 for deposited energy, 2 for absorbed dose, 3 for equivalent
                    // dose, 4 for mean equivalent dose and 5 for energy per history.
                    AbreCriaSGIAbreTXTProcessaESalvaSGIs(bFactorF, 1, Vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0(),
                                                        mts2d_Plh, strsNomesColunas_Plh, FantomasSinteticosMCEs_Plh);
                }
                else if (iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_DoseAbsorvida ||
                    iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_DoseAbsorvida_F)
                {
                    // Same pairing rule as above; only the quantity index and the messages change.
                    bool bFactorF = iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_DoseAbsorvida;
                    // The progress text states the unit of absorbed dose as MeV/g.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo fantomas sintéticos com base na DOSE ABSORVIDA (MeV/g)...",
                           Text, "Foram salvos 3 arquivos com base na DOSE ABSORVIDA:\nVistas Axial (XY), Sagital (YZ) e Coronal (XZ).\nDeseja FECHAR O PROGRAMA?");
                    // Same three captions as in the deposited-energy branch.
                    szs3_Dlg2Abrir1Salvar = new CSzs3D("Abrir o fantoma SGI de entrada...",
                                                       "Abrir o arquivo de TEXTO com a distribuição de energia/voxel...",
                                                       "Digite um nome BASE para os arquivos SGI de saída...");
                    // Same limits-table legend as in the other synthetic-phantom branches.
                    szs3_PlhLegJanTab0 = new CSzs3D("Pontos limites (offset min = 0)", "Dimensões do Bloco Cortado");
                    // Same block limits and id/voxel defaults as in the deposited-energy branch.
                    mts2d_Plh = new string[3, 4] { { "Inicial", "0", "0", "0" }, { "Final Inclusive", "519", "207", "787" },
                                                { "Ids Min/Max/ArestaVoxel(cm)", "2", "255", "0,12" } };
                    // Same four column headers.
                    strsNomesColunas_Plh = new string[] { "Pontos", "Coluna", "Linha", "Fatia" };
                    // Index 2 selects absorbed dose.
                    AbreCriaSGIAbreTXTProcessaESalvaSGIs(bFactorF, 2, Vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0(),
                                                        mts2d_Plh, strsNomesColunas_Plh, FantomasSinteticosMCEs_Plh);
                }
                else if (iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_DoseEquivalente ||
                    iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_DoseEquivalente_F)
                {
                    // Pairing rule repeated for equivalent dose.
                    bool bFactorF = iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_DoseEquivalente;
                    // Progress text and end prompt for equivalent dose, again announcing three
                    // view files.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo fantomas sintéticos com base na DOSE EQUIVALENTE...",
                           Text, "Foram salvos 3 arquivos com base na DOSE EQUIVALENTE:\nVistas Axial (XY), Sagital (YZ) e Coronal (XZ).\nDeseja FECHAR O PROGRAMA?");
                    // Same three captions.
                    szs3_Dlg2Abrir1Salvar = new CSzs3D("Abrir o fantoma SGI de entrada...",
                                                       "Abrir o arquivo de TEXTO com a distribuição de energia/voxel...",
                                                       "Digite um nome BASE para os arquivos SGI de saída...");
                    // Same limits-table legend.
                    szs3_PlhLegJanTab0 = new CSzs3D("Pontos limites (offset min = 0)", "Dimensões do Bloco Cortado");
                    // Same default limits, ids and voxel edge.
                    mts2d_Plh = new string[3, 4] { { "Inicial", "0", "0", "0" }, { "Final Inclusive", "519", "207", "787" },
                                                { "Ids Min/Max/ArestaVoxel(cm)", "2", "255", "0,12" } };
                    // Same four column headers.
                    strsNomesColunas_Plh = new string[] { "Pontos", "Coluna", "Linha", "Fatia" };
                    // Index 3 selects equivalent dose.
                    AbreCriaSGIAbreTXTProcessaESalvaSGIs(bFactorF, 3, Vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0(),
                                                        mts2d_Plh, strsNomesColunas_Plh, FantomasSinteticosMCEs_Plh);
                }
                else if (iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_DosesEquivalentesMedias ||
                    iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_DosesEquivalentesMedias_F)
                {
                    // Pairing rule repeated for mean equivalent dose.
                    bool bFactorF = iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_DosesEquivalentesMedias;
                    // Progress text and end prompt for mean equivalent dose.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo fantomas sintéticos com base na DOSE EQUIVALENTE MÉDIA...",
                           Text, "Foram salvos 3 arquivos com base na DOSE EQUIVALENTE MÉDIA:\nVistas Axial (XY), Sagital (YZ) e Coronal (XZ).\nDeseja FECHAR O PROGRAMA?");
                    // Same three captions.
                    szs3_Dlg2Abrir1Salvar = new CSzs3D("Abrir o fantoma SGI de entrada...",
                                                       "Abrir o arquivo de TEXTO com a distribuição de energia/voxel...",
                                                       "Digite um nome BASE para os arquivos SGI de saída...");
                    // Same limits-table legend.
                    szs3_PlhLegJanTab0 = new CSzs3D("Pontos limites (offset min = 0)", "Dimensões do Bloco Cortado");
                    // Same default limits, ids and voxel edge.
                    mts2d_Plh = new string[3, 4] { { "Inicial", "0", "0", "0" }, { "Final Inclusive", "519", "207", "787" },
                                                { "Ids Min/Max/ArestaVoxel(cm)", "2", "255", "0,12" } };
                    // Same four column headers.
                    strsNomesColunas_Plh = new string[] { "Pontos", "Coluna", "Linha", "Fatia" };
                    // Index 4 selects mean equivalent dose.
                    AbreCriaSGIAbreTXTProcessaESalvaSGIs(bFactorF, 4, Vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0(),
                                                        mts2d_Plh, strsNomesColunas_Plh, FantomasSinteticosMCEs_Plh);
                }
                else if (iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_Todos ||
                    iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_Todos_F)
                {
                    // Pairing rule repeated for the branch that produces all four quantities.
                    bool bFactorF = iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_Todos;
                    // Twelve files are announced: four quantities times three views.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo quatro tipos de fantoma sintético com base na ENERGIA e a DOSE...",
                           Text, "Foram salvos 12 arquivos com base na ENERGIA DEPOSITADA,\n na DOSE ABSORVIDA, na DOSE EQUIVALENTE e na DOSE EQUIVALENTE MÉDIA:\nVistas Axial (XY), Sagital (YZ) e Coronal (XZ).\nDeseja FECHAR O PROGRAMA?");
                    // Same three captions.
                    szs3_Dlg2Abrir1Salvar = new CSzs3D("Abrir o fantoma SGI de entrada...",
                                                       "Abrir o arquivo de TEXTO com a distribuição de energia/voxel...",
                                                       "Digite um nome BASE para os arquivos SGI de saída...");
                    // Same limits-table legend.
                    szs3_PlhLegJanTab0 = new CSzs3D("Pontos limites (offset min = 0)", "Dimensões do Bloco Cortado");
                    // Same default limits, ids and voxel edge.
                    mts2d_Plh = new string[3, 4] { { "Inicial", "0", "0", "0" }, { "Final Inclusive", "519", "207", "787" },
                                                { "Ids Min/Max/ArestaVoxel(cm)", "2", "255", "0,12" } };
                    // Same four column headers.
                    strsNomesColunas_Plh = new string[] { "Pontos", "Coluna", "Linha", "Fatia" };
                    // This overload takes no quantity index, so all four quantities are produced
                    // in one run.
                    AbreCriaSGIAbreTXTProcessaESalvaSGIs(bFactorF, Vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0(),
                                                        mts2d_Plh, strsNomesColunas_Plh, FantomasSinteticosMCEs_Plh);
                }
                else if (iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_TrajetoriasAleatorias ||
                    iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_TrajetoriasAleatorias_F)
                {
                    // Pairing rule repeated for the per-history trajectory variant.
                    bool bFactorF = iEvento == (int)EMenu1._PilhaSGIFDPU_FantomasSinteticos_MC_TrajetoriasAleatorias;
                    // The end prompt again announces three view files of deposited energy.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo fantomas sintéticos com base na ENERGIA DEPOSITADA (MeV) por história...",
                           Text, "Foram salvos 3 arquivos com base na ENERGIA DEPOSITADA:\nVistas Axial (XY), Sagital (YZ) e Coronal (XZ).\nDeseja FECHAR O PROGRAMA?");
                    // Here the first file is the anthropomorphic base phantom, and the text file
                    // also carries the trajectories.
                    szs3_Dlg2Abrir1Salvar = new CSzs3D("Abrir o arquivo SGI com o fantoma antropomórfico base da simulação...",
                                                       "Abrir o arquivo de TEXTO com as trajetórias e distribuição de energia/voxel...",
                                                       "Digite um nome BASE para os arquivos SGI de saída...");
                    // Same limits-table legend.
                    szs3_PlhLegJanTab0 = new CSzs3D("Pontos limites (offset min = 0)", "Dimensões do Bloco Cortado");
                    // A fourth row adds a source energy of 885 keV and at least 25 points per
                    // trajectory. A rectangular array needs every row to have four cells, so the
                    // unused last cell is the empty string.
                    mts2d_Plh = new string[4, 4] { { "Inicial", "0", "0", "0" }, { "Final Inclusive", "519", "207", "787" },
                                                { "Ids Min/Max/ArestaVoxel(cm)", "2", "255", "0,12" },
                                                { "Energia Inicial na Fonte (keV) e nº mínimo de pontos/trajetória", "885", "25", "" } };
                    // Same four column headers.
                    strsNomesColunas_Plh = new string[] { "Pontos", "Coluna", "Linha", "Fatia" };
                    // Index 5 selects the per-history mode.
                    AbreCriaSGIAbreTXTProcessaESalvaSGIs(bFactorF, 5, Vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0(),
                                                        mts2d_Plh, strsNomesColunas_Plh, FantomasSinteticosMCEs_Plh);
                }
                else if (iEvento == (int)EMenu1._PilhaSGI_FDPU_Isodoses_MC_Absoluto ||
                    iEvento == (int)EMenu1._PilhaSGI_FDPU_Isodoses_MC_Absoluto_F)
                {
                    // Pairing rule for the isodose items: true for the item without _F.
                    bool bFactorF = iEvento == (int)EMenu1._PilhaSGI_FDPU_Isodoses_MC_Absoluto;
                    // Three strings: the open caption for the synthetic phantom, the save caption
                    // for the SGI and PNG base name, and the legend of the input form.
                    szs3_Dlg1Abrir1Salvar1FclfLeg = new CSzs3D("Abrir o arquivo SGI contendo o fantoma sintético para obtenção das isodoses...",
                                                  "Salvar os arquivos SGI e PNG de saída com o nome-base...",
                                                  "% do nCTMax para as isodoses, % de desvio, ponto de simetria e % de fatias");
                    // The {0} slot in the end prompt is for the elapsed hours.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Salvando os arquivos SGI e PNG com as curvas de isodose...", Text, "Os arquivos SGI e PNG foram salvos em {0} horas.\nDeseja fechar o DIP?");
                    // The three labels pair by position with the three defaults on the next line.
                    szs3_FclfLabels = new CSzs3D("% (Em ordem descrecente e separados por espaço):", "% de desvio das isodoses:", "Ponto de simetria e % de fatias:");
                    // "100 80 70 60 50 40" are isodose levels in percent of the maximum, in
                    // decreasing order as the first label asks. "10" is the percent deviation.
                    // "259 118 639 5" is a symmetry point of three coordinates followed by a slice
                    // percentage of 5.
                    szs3_FclfValores = new CSzs3D("100 80 70 60 50 40", "10", "259 118 639 5");
                    // Point3D is used only as a holder for three widths of the form's text boxes
                    // and labels, not as a point in space.
                    ptr3dLarguras_FclfTextBoxLabel = new Point3D(550, 200, 200);
                    // The widths and the four-part bundle reach the driver, and
                    // FantomasSinteticosIsodoses_Fclf does the processing.
                    AbreCriaSGIProcessaESalvaSGIsBMPs(bFactorF, ptr3dLarguras_FclfTextBoxLabel, Vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores(),
                                                      FantomasSinteticosIsodoses_Fclf);
                }
                else if (iEvento == (int)EMenu1._BMP_FractaisMatematicos_Sierpinski)
                {
                    // strMensagemSaidaBMP is the shared end prompt for bitmap output.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo o tapete de Sierpinski...", strTituloMensagens, strMensagemSaidaBMP);
                    // One numeric field, the number of steps, with 5 as its default.
                    szs3_FclfLegLabelValor = new CSzs3D(strTituloMensagens, "Nº de Passos:", "5");
                    // No input file is opened: the bitmap is created from scratch by the static
                    // CBitmap.TapeteSierpinski_Fclf.
                    CriaProcessaESalvaBMP(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), CBitmap.TapeteSierpinski_Fclf);
                }
                else if (iEvento == (int)EMenu1._SGI_FractaisMatematicos_EsponjaMenger)
                {
                    // 3D counterpart of the carpet, built as an SGI stack.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a esponja de Menger com o nº de passos solicitado...", strTituloMensagens, strMensagemFecharSGI);
                    // Legend, the steps label and a default of 5 steps.
                    szs3_FclfLegLabelValor = new CSzs3D("Dados para construção da esponja de Menger", "Nº de Passos:", "5");
                    // The static CFantomaSGI.EsponjaMenger_Fclf builds the stack with no input
                    // file.
                    CriaProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), CFantomaSGI.EsponjaMenger_Fclf);
                }
                else if (iEvento == (int)EMenu1._SGIsAleatorios_FDPU_MC_OssoTrabeculares)
                {
                    // Five trabecular bone blocks are built in one run.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo os cinco blocos de ossos trabeculares...",
                                                  Text, "Os cinco blocos de ossos trabeculares FDPU foram salvos.\nDeseja fechar o aplicativo?");
                    szs3_FclfLeg00 = new CSzs3D("Cinco Blocos de Ossos Trabeculares com FDPU");
                    // Labels of the three-field form: block edge, marrow id and trabecular bone
                    // id.
                    szs3_FclfLabels = new CSzs3D("Aresta do Bloco:", "Id da Medula Óssea:", "Id do Osso Trabecular:");
                    // Defaults: a 256-voxel edge, marrow id 0 and bone id 255.
                    szs3_FclfValores = new CSzs3D("256", "0", "255");
                    // Five bone percentages separated by spaces, one per block, each with a comma
                    // as the decimal mark: 11,25 up to 51,56.
                    szs3_FclfLegLabelValor = new CSzs3D("Cinco Blocos de Ossos Trabeculares de FDPU", "Cinco % de Osso Trabecular (Separados por Espaço):", "11,25 11,44 15,24 21,15 51,56");
                    // Two static handlers are passed: FantomaSintetico_FDPU_2Fclf and
                    // FantomaSintetico_FDPU, which produces the blocks.
                    CriaProcessaESalvaSGIs(Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor(),
                                           CFantomaSGI.FantomaSintetico_FDPU_2Fclf, CFantomaSGI.FantomaSintetico_FDPU);
                }
                else if (iEvento == (int)EMenu1._SGIFDPU_OssoTrabeculares_FormaParalelepipedoRepetida)
                {
                    strDlgLeg = "Abrir a pilha SGI cúbica a ser repetida...";
                    // Uses the shared strMensagemFecharSGI end prompt.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha cúbica de saída repetindo blocos...", Text, strMensagemFecharSGI);
                    // Default of 3 blocks per output edge, so a cube is tiled 3×3×3 = 27 times.
                    szs3_FclfLegLabelValor = new CSzs3D("Construção de uma pilha SGI por repetição de blocos cúbicos", "Nº de Blocos por Aresta de Saída:", "3");
                    // The cubic stack is opened before processing, and
                    // FantomaSintetico_CubosRepetidos_Fclf is bound to the object returned.
                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaSGI(strDlgLeg).FantomaSintetico_CubosRepetidos_Fclf);
                }
                else if (iEvento == (int)EMenu1._SGIFDPU_OssoTrabeculares_FormaParalelepipedoRepetida_Versioni)
                {
                    // Five-block variant driven by a one-row table instead of the three-field
                    // form.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo os cinco blocos SGI de ossos trabeculares...", Text, "Os cinco blocos de ossos trabeculares foram salvos.\nDeseja fechar o aplicativo?");
                    // Same five default bone percentages as the other trabecular branches.
                    szs3_FclfLegLabelValor = new CSzs3D("Cinco Blocos de Ossos Trabeculares de FDPU_S", "Cinco % de Osso Trabecular (Separados por Espaço):", "11,25 11,44 15,24 21,15 51,56");
                    // Title and legend for the one-row table.
                    szs3_PlhLegJanTab0 = new CSzs3D(Text, "Cinco Blocos de Ossos Trabeculares");
                    // Widths for the form's text box and label, stored in a Point3D as elsewhere.
                    ptr3dLarguras_FclfTextBoxLabel = new Point3D(520, 170, 300);
                    // A single row with no label column: its four cells match the four headers on
                    // the next line.
                    mts2d_Plh = new string[1, 4] { { "256", "0", "255", "0,5" } };
                    // Going by the headers, the defaults mean a 256 edge, marrow id 0, bone id 255
                    // and a seed fraction of 0,5 in the bone.
                    strsNomesColunas_Plh = new string[4] { "Aresta do Bloco", "Id da Medula Óssea", "Id do Osso Trabecular", "Fração de Sementes OT" };
                    // FantomaSintetico_FDPUSementes_FclfPlh reads both the single-field form and
                    // the table.
                    CriaProcessaESalvaSGIs(ptr3dLarguras_FclfTextBoxLabel, Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0(),
                                           mts2d_Plh, strsNomesColunas_Plh, FantomaSintetico_FDPUSementes_FclfPlh);
                }
                else if (iEvento == (int)EMenu1._SGIFDPU_OssoTrabeculares_FromaNumerosPrimos)
                {
                    // Same form layout as the five-block branch above, but the blocks are based on
                    // prime numbers.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo os cinco blocos de ossos trabeculares...",
                                          Text, "Os cinco blocos de ossos trabeculares\ncom base em números primos foram salvos.\nDeseja fechar o aplicativo?");
                    // Legend of the three-field form.
                    szs3_FclfLeg00 = new CSzs3D("Cinco Blocos de Ossos Trabeculares com base em números primos");
                    // Same three labels as the other three-field trabecular branch.
                    szs3_FclfLabels = new CSzs3D("Aresta do Bloco:", "Id da Medula Óssea:", "Id do Osso Trabecular:");
                    // Same defaults: edge 256, marrow id 0, bone id 255.
                    szs3_FclfValores = new CSzs3D("256", "0", "255");
                    // Same five default bone percentages.
                    szs3_FclfLegLabelValor = new CSzs3D("Cinco Blocos de Ossos Trabeculares", "Cinco % de Osso Trabecular (Separados por Espaço):", "11,25 11,44 15,24 21,15 51,56");
                    // Only the second handler differs: FantomaSintetico_NumPrimos replaces
                    // FantomaSintetico_FDPU.
                    CriaProcessaESalvaSGIs(Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor(),
                                           CFantomaSGI.FantomaSintetico_FDPU_2Fclf, CFantomaSGI.FantomaSintetico_NumPrimos);

                }
                else if (iEvento == (int)EMenu1._PilhaSGI_ParalelepipedosFormatados_DadosDigitados)
                {
                    // The end prompt asks whether to save, so saving happens only after the user
                    // agrees.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Construindo uma pilha SGI com paralelepípedos (dados digitados)...", Text, "O fantoma sintético SGI foi gerado.\nDeseja salvá-lo?");
                    // Default of 5 regions in the phantom.
                    szs3_FclfLegLabelValor = new CSzs3D(strTituloMensagens, "Nº de Regiões do Fantoma:", "5");
                    // The first argument is false here and true in the next branch. That is the
                    // only difference between typed and pasted region data; both use
                    // FantomaParalelepipedos_Fclf.
                    CriaProcessaESalvaSGI(false, Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), FantomaParalelepipedos_Fclf);
                }
                else if (iEvento == (int)EMenu1._PilhaSGI_ParalelepipedosFormatados_DadosColados)
                {
                    // Pasted-data counterpart of the branch above.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Construindo uma pilha SGI com paralelepípedos (dados colados)...", Text, "O fantoma sintético SGI foi gerado.\nDeseja salvá-lo?");
                    // Same default of 5 regions.
                    szs3_FclfLegLabelValor = new CSzs3D(strTituloMensagens, "Nº de Regiões do Fantoma:", "5");
                    // The value true selects pasted data.
                    CriaProcessaESalvaSGI(true, Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), FantomaParalelepipedos_Fclf);
                }
                else if (iEvento == (int)EMenu1._PilhaSGI_Cilindros_FormaEixoParaleloAoZ)
                {
                    strDlgLeg = "Abrir pilha SGI inserção de um cilindro com eixo paralelo a z...";
                    // Progress text, title and a prompt asking whether to save the changed
                    // phantom.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Adicionando um cilindro com eixo paralelo a z na Pilha SGI aberta...",
                                                           Text, "A região cilíndria foi adicionada.\nDeseja salvar o fantoma modificado?");
                    // Title and legend of the cylinder data table.
                    szs3_PlhLegJanTab0 = new CSzs3D("Adição de figuras geométricas", "Dados da região cilíndrica");
                    // Row 1 holds region id 100, a radius of 128 pixels and a height of 257
                    // pixels. Row 2 is the centre of the top base at 128,128,0, where the base
                    // with the smallest z is the starting face.
                    mts2d_Plh = new string[2, 4] { { "Id da Região, Raio (pixel), Altura (pixel)", "100", "128", "257" },
                                                 { "Ponto Central da Base Superior (contém Zmin)", "128", "128", "0"} };
                    // Headers name the three numeric columns X, Y and Z.
                    strsNomesColunas_Plh = new string[] { "Nome", "Colunas (X)", "Linhas (Y)", "Fatias (Z)" };
                    // The input stack is opened while the arguments are evaluated, and
                    // AdicionaCilincdroEixoZ_Plh is bound to that instance.
                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(), mts2d_Plh, strsNomesColunas_Plh, AbreECriaSGI(strDlgLeg).AdicionaCilincdroEixoZ_Plh);
                }
            }
            else if (iEvento < 110)
            {
                // Organ-level operations with codes 100 to 109.
                if (iEvento == (int)EMenu1._SGIs_Org_ExtrairUnicoOrgao)
                {
                    strDlgLeg = "Abrir a pilha SGI para extração de um órgão...";
                    // Uses the shared strMensagemFecharSGI end prompt.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI do órgão solicitado...", Text, strMensagemFecharSGI);
                    // Default organ id 1.
                    szs3_FclfLegLabelValor = new CSzs3D(strTituloMensagens, "ID do Órgão:", "1");
                    // FantomaDeUmOrgao_Fclf is bound to the stack opened with strDlgLeg.
                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaSGI(strDlgLeg).FantomaDeUmOrgao_Fclf);
                }
                else if (iEvento == (int)EMenu1._SGIs_Org_AdicionaTumor)
                {
                    // Progress text for the phantom with an added tumour.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI do fantoma com tumor...", Text, strMensagemFecharSGI);
                    // Two open captions, the phantom first and the tumour second, then the table
                    // legend.
                    szs3_Dlg2AbrirPlhLeg = new CSzs3D("Abrir a Pilha SGI do FANTOMA...", "Abrir a Pilha SGI do TUMOR...", "Localização e ID do Tumor");
                    // Row 1 places the tumour at column 301, row 137, slice 256. Row 2 gives
                    // tumour id 3, padded with empty cells to keep the array rectangular.
                    mts2d_Plh = new string[2, 4] { { "Localização", "301", "137", "256" }, { "ID do Tumor", "3", "", "" } };
                    // The first header is empty because column 0 holds the row labels.
                    strsNomesColunas_Plh = new string[] { "", "Coluna", "Linha", "Fatia" };
                    // CFantomaSGI.AdicionaTumor_Plh merges the two stacks that were opened.
                    AbreCriaDoisSGIsProcessaESalvaSGI_Orgaos(Vtszs3_Dlg2AbrirPlhLeg_JanExecucaoPadraoFim(),
                                                             mts2d_Plh, strsNomesColunas_Plh, CFantomaSGI.AdicionaTumor_Plh);
                }
            }
            else if (iEvento < 190)
            {
                // Converters from OBJ and meta-phantom text files, with codes 110 to 189.
                if (iEvento == (int)EMenu1._OBJ_Conversores_OBJ_TXT)
                {
                    // Single open caption for the OBJ file.
                    szs3_DlgLeg00 = new CSzs3D("Abrir arquivo OBJ para conversão em TXT...");
                    // The end prompt says two files are written: the converted text file and
                    // ListaRotulosNomesOrgaos.txt.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Convertendo o arquivo OBJ em TXT...",
                                            Text, "O arquivo TXT convertido do OBJ de entrada\ne o arquivo ListaRotulosNomesOrgaos.txt foram salvos.\nDeseja fechar o aplicativo?");
                    // The table title is "Convertendo" joined directly to Text, with no space
                    // between them.
                    szs3_PlhLegJanTab0 = new CSzs3D("Convertendo" + Text, "Dados adicionais");
                    // Each row pairs an old key with a new key. By default "o" becomes "objeto",
                    // and "v" and "f" stay as they are. The meta-phantom branches below look for
                    // "objeto" as the model key.
                    listaEntrada_Plh = new ArrayList()
                    {
                        new CLinhaWF("String-Chave para Modelos (Órgão):", "o", "objeto"),
                        new CLinhaWF("String-Chave para Vértices:", "v", "v"),
                        new CLinhaWF("String-Chave Faces:", "f", "f")
                    };
                    // Three headers: name, old value and new value.
                    strsNomesColunas_Plh = new string[] { "Nome", "Valor Velho", "Valor Novo" };
                    // CriaProcessaOBJESalvaTXT receives the key table rows.
                    AbreOBJCriaProcessaESalvaTXT(Vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0(), listaEntrada_Plh, strsNomesColunas_Plh, CriaProcessaOBJESalvaTXT);
                }
                else if (iEvento == (int)EMenu1._meta_TXT_SGIs_Volumes_Org_ContornoInterno_Completo)
                {
                    // Open caption for the meta-phantom text file that is split into one SGI per
                    // organ.
                    szs3_DlgLeg00 = new CSzs3D("Abrir o meta-fantoma TXT para conversão em pilhas SGI...");
                    // The {0} slot in the end prompt is for the elapsed hours.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Convertendo o meta-fantoma TXT em SGIs para cada órgão...",
                                          Text, "O meta-fantoma TXT foi convertido em SGIs em {0} horas.\nDeseja fechar o aplicativo?");
                    // Title and legend of the conversion table.
                    szs3_PlhLegJanTab0 = new CSzs3D("Conversão de TXT para SGIs sem deformação", "Dados adicionais");
                    // Defaults: a maximum SGI dimension of 1365 pixels and the keys "objeto", "v"
                    // and "f", matching the OBJ converter output.
                    listaEntrada_Plh = new ArrayList()
                    {
                        new CLinhaWF("Dimensão Máxima para o SGI (pixel):", "1365"),
                        new CLinhaWF("String-Chave para Modelos (Órgãos):", "objeto"),
                        new CLinhaWF("String-Chave para Vértices:", "v"),
                        new CLinhaWF("String-Chave Faces:", "f")
                    };
                    // Two headers: name and value.
                    strsNomesColunas_Plh = new string[] { "Nome", "Valor" };
                    // ConversaoTXTSGIs_Plh gets the four rows in this order.
                    AbreTXTCriaProcessaESalvaSGIs(Vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0(), listaEntrada_Plh,
                                                  strsNomesColunas_Plh, ConversaoTXTSGIs_Plh);
                }
                else if (iEvento == (int)EMenu1._meta_TXT_SGIs_Volumes_Org_ContornoInterno_SGIsSeparados)
                {
                    // Open and save captions: this variant writes a single SGI file.
                    szs3_Dlg1Abrir1Salvar0 = new CSzs3D("Abrir o arquivo TXT para conversão (voxelização) em SGI...", "Salvar arquivo SGI como...");
                    // The {0} slot in the end prompt is for the elapsed hours.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo no meta-fantoma TXT uma Pilha SGI com uma coleção de órgãos (conteúdos)...",
                                          Text, "A pilha SGI com órgãos selecionados foi obtida do meta-fantoma TXT em {0} horas.\nDeseja fechar o aplicativo?");
                    // Title and legend of the voxelization table.
                    szs3_PlhLegJanTab0 = new CSzs3D("Conversão de TXT para SGI sem deformação", "Dados adicionais");
                    // A fifth row adds the organ ids, which must be sorted and disjoint according
                    // to the label. The default is "33 59 81 91".
                    listaEntrada_Plh = new ArrayList()
                    {
                        new CLinhaWF("Dimensão Máxima para o SGI (pixel):", "1365"),
                        new CLinhaWF("String-Chave para Modelos (Órgãos):", "objeto"),
                        new CLinhaWF("String-Chave para Vértices:", "v"),
                        new CLinhaWF("String-Chave Faces:", "f"),
                        new CLinhaWF("Lista ORDENADA de Ids de Órgãos Disjuntos (Sepadados por Espaço):", "33 59 81 91")
                    };
                    // Two headers: name and value.
                    strsNomesColunas_Plh = new string[] { "Nome", "Valor" };
                    // Voxelizacao_Volumes_PlhArrayList5 reads the five rows.
                    AbreTXTCriaProcessaESalvaSGI(Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0(), listaEntrada_Plh, strsNomesColunas_Plh, Voxelizacao_Volumes_PlhArrayList5);
                }
                else if (iEvento == (int)EMenu1._meta_TXT_SGIs_Volumes_Org_ContornoInterno_EtapasPilhas)
                {
                    szs3_Dlg1Abrir1Salvar0 = new CSzs3D("Abrir o arquivo TXT para conversão (voxelização) em SGIs...", "Salvar arquivo SGI como...");
                    // Single open caption, used by the Vtszs3_DlgLeg00 bundle.
                    szs3_DlgLeg00 = new CSzs3D("Abrir o arquivo TXT para conversão (voxelização) em SGIs...");
                    // Progress text for the stacks of vertices, lines, planes and volumes.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo Pilhas SGI de VÉRTICES, RETAS, PLANOS e VOLUMES de órgãos...",
                                          Text, "As pilhas SGI com órgãos selecionados foram obtidas do meta-fantoma TXT em {0} horas.\nDeseja fechar o aplicativo?");
                    // Title and legend of the voxelization table.
                    szs3_PlhLegJanTab0 = new CSzs3D("Conversão de TXT para SGI sem deformação", "Dados adicionais");
                    // The maximum dimension is 1465 here, not 1365, and the fifth row lists 45
                    // organ ids separated by spaces.
                    listaEntrada_Plh = new ArrayList(5)
                    {
                        new CLinhaWF("Dimensão Máxima para o SGI (pixel):", "1465"),
                        new CLinhaWF("String-Chave para Modelos (Órgãos):", "objeto"),
                        new CLinhaWF("String-Chave para Vértices:", "v"),
                        new CLinhaWF("String-Chave Faces:", "f"),
                        new CLinhaWF("Lista de Ids de Órgãos (Sepadados por Espaço):", "5 6 7 8 9 10 11 12 13 14 15 16 18 19 21 22 23 37 44 62 73 74 75 76 77 78 79 80 81 82 83 84 85 87 88 89 90 91 92 93 94 95 96 102 103" )
                    };
                    // Two headers: name and value.
                    strsNomesColunas_Plh = new string[] { "Nome", "Valor" };
                    // Voxelizacao_Volumes_ETAPAS_Plh reads the five rows.
                    AbreTXTCriaProcessaESalvaSGIs(Vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0(), listaEntrada_Plh, strsNomesColunas_Plh, Voxelizacao_Volumes_ETAPAS_Plh);
                }
                else if (iEvento == (int)EMenu1._meta_TXT_SGIs_Org_ContornoInterno)
                {
                    // Open and save captions for the single-SGI contour variant.
                    szs3_Dlg1Abrir1Salvar0 = new CSzs3D("Abrir o arquivo TXT para conversão (voxelização) em SGI...", "Salvar arquivo SGI como...");
                    // The {0} slot in the end prompt is for the elapsed hours.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo no meta-fantoma TXT uma Pilha SGI com uma coleção de órgãos (contornos)...",
                                          Text, "A pilha SGI com órgãos selecionados foi obtida do meta-fantoma TXT em {0} horas.\nDeseja fechar o aplicativo?");
                    // Title and legend of the voxelization table.
                    szs3_PlhLegJanTab0 = new CSzs3D("Conversão de TXT para SGI sem deformação", "Dados adicionais");
                    // Same keys and the 1465 maximum, with only organs 89 and 94 selected by
                    // default.
                    listaEntrada_Plh = new ArrayList(5)
                    {
                        new CLinhaWF("Dimensão Máxima para o SGI (pixel):", "1465"),
                        new CLinhaWF("String-Chave para Modelos (Órgãos):", "objeto"),
                        new CLinhaWF("String-Chave para Vértices:", "v"),
                        new CLinhaWF("String-Chave Faces:", "f"),
                        new CLinhaWF("Lista de Ids de Órgãos (Sepadados por Espaço):",  "89 94")
                    };
                    // Two headers: name and value.
                    strsNomesColunas_Plh = new string[] { "Nome", "Valor" };
                    // Voxelizacao_Planos_PlhArrayList5 reads the same five-row layout as the
                    // volume variant.
                    AbreTXTCriaProcessaESalvaSGI(Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0(), listaEntrada_Plh, strsNomesColunas_Plh, Voxelizacao_Planos_PlhArrayList5);
                }
                else if (iEvento == (int)EMenu1._SGIs_OrgAleatorios_FantomaSintetico_SimetriaSagital)
                {
                    strDlgLeg = "Abrir pilha SGI para realizar trocas com base em simetria sagital...";
                    // Uses the shared strMensagemFecharSGI end prompt.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI com a simetria sagital...", Text, strMensagemFecharSGI);
                    // Legend of the three-part form.
                    szs3_FclfLeg00 = new CSzs3D("Simetria Sagital");
                    // Two labels pair with two defaults: new id 41 and old ids "2,6,42,48,50".
                    // This id list is separated by commas, unlike the space-separated lists of
                    // other branches.
                    szs3_FclfLabels = new CSzs3D("ID Novo:", "VtIdsVelhos:");
                    // Defaults for the two labels above.
                    szs3_FclfValores = new CSzs3D("41", "2,6,42,48,50");
                    // SimetriaSagital_Fclf is bound to the stack that was opened.
                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaSGI(strDlgLeg).SimetriaSagital_Fclf);
                }
                else if (iEvento == (int)EMenu1._SGIs_OrgAleatorios_FantomaSintetico_JuncaoDe2PilhasSGIPorOrgao)
                {
                    // The caption asks for several stacks to be selected in one dialog.
                    szs3_DlgLeg00 = new CSzs3D("Selecionar e Abrir as Pilhas SGIs a Serem Juntas...");
                    // The {0} slot in the end prompt is for the elapsed hours.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI a juntando as pilhas selecionadas...", Text, "A pilha SGI com os SGIs selecionados foi obtida em {0} horas.\nDeseja fechar o aplicativo?");
                    // The static CFantomaSGI.AdicionaOrgaos_Strs joins the opened stacks.
                    AbreCriaSGIsProcessaESalvaSGI(Vtszs3_DlgLeg00_JanExecucaoPadraoFim(), CFantomaSGI.AdicionaOrgaos_Strs);
                }
                else if (iEvento == (int)EMenu1._SGIs_OrgAleatorios_FantomaSintetico_JuncaoDeNPilhasSGIPorOrgao)
                {
                    // Only one file is picked. According to the caption, the others must share its
                    // base name and have a numeric part with the same number of digits.
                    szs3_DlgLeg00 = new CSzs3D("Selecionar e abrir uma das pilhas SGIs a serem juntas (mesmo nome base + parte numérica dos nomes com mesmo nº de dígitos)...");
                    // Progress text for adding the requested ids to the output stack.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Adicionando os Ids requeridos na pilha SGI de saída...", Text, strMensagemFecharSGI);
                    // Default ids separated by spaces; the handler name says they are added in the
                    // typed order.
                    szs3_FclfLegLabelValor = new CSzs3D("Coleção de Ids para adição na pilha SGI de saída", "Ids (Separados por Espaço):", "57 101 42 43 44 45 46 50 51 52 53 56 61 38 39");
                    // Wider text-box and label widths for the long id list.
                    ptr3dLarguras_FclfTextBoxLabel = new Point3D(750, 500, 150);
                    // This overload takes the widths first, then the bundle and
                    // CFantomaSGI.AdicionaOrgaosNaOrdemDigitada_Fclf.
                    AbreCriaSGIsProcessaESalvaSGI(ptr3dLarguras_FclfTextBoxLabel, Vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor(),
                                                  CFantomaSGI.AdicionaOrgaosNaOrdemDigitada_Fclf);
                }
                else if (iEvento == (int)EMenu1._SGI_BMP_Reamostragem_ReplicacaoImagemBMP)
                {
                    // A bitmap, not an SGI, is opened here, through AbreECriaBMP.
                    strDlgLeg = "Abrir a imagem a ser replicada...";
                    // The end prompt asks whether to save the stack of replicas.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI com réplicas da imagem de entrada...", strTituloMensagens, "A Pilha de SGI de réplicas foi criada\nDeseja salvá-la?");
                    // Default of 24 replicas.
                    szs3_FclfLegLabelValor = new CSzs3D(strTituloMensagens, "Nº de Réplicas:", "24");
                    // Replicas_Fclf is bound to the bitmap object returned by AbreECriaBMP.
                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaBMP(strDlgLeg).Replicas_Fclf);
                }
                else if (iEvento == (int)EMenu1._SGI_BMP_Reamostragem_InterpolacaoLinearXY)
                {
                    strDlgLeg = "Abrir pilha SGI a ser reamostrada por interpolação linear...";
                    // Progress text and a prompt asking whether to save the resampled stack.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a pilha SGI reamostrada por interpolação linear...", Text, "A Pilha SGI Foi Reamostrada\nDeseja Salvá-la?");
                    // Five values separated by commas, in the order the label gives: first slice
                    // 0, last slice 23, initial width 50, final width 1 and background id 0.
                    szs3_FclfLegLabelValor = new CSzs3D(Text, "vti_FatiaInicial_FatiaFinal_LarguraInicial_LarguraFinal_IdFundo:", "0,23,50,1,0");
                    // ReamostragemInterpolacaoLinearXY_Fclf is bound to the opened stack.
                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaSGI(strDlgLeg).ReamostragemInterpolacaoLinearXY_Fclf);
                }
                // This is a plain if, not else if, so it starts a second chain. It is tested after
                // the chain above whatever that chain did.
                if (iEvento == (int)EMenu1._SGIs_Fantomas_Org_IdInternoVelho_IdContornoNovo)
                {
                    strDlgLeg = "Abrir a Pilha SGI para ajustes de ids...";
                    // Progress text for swapping the inner id for the contour id at the organ
                    // border.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Trocando IdInterno por IdContorno na Periferia do Órgão...", strTituloMensagens, strMensagemFecharSGI);
                    // Legend of the three-field form.
                    szs3_FclfLeg00 = new CSzs3D("Ids Envolvidos na Troca");
                    // Labels: old inner id, new contour id and number of layers.
                    szs3_FclfLabels = new CSzs3D("Id Interno (Velho):", "Id do Contorno (Novo):", "Nº de Camadas:");
                    // Defaults: inner id 91 becomes contour id 32 over 1 layer.
                    szs3_FclfValores = new CSzs3D("91", "32", "1");
                    // ptr3dLarguras_FclfTextBoxLabel is not set in this branch, so the widths
                    // passed are those kept in the field from whichever branch last assigned it.
                    ProcessaESalvaSGI(ptr3dLarguras_FclfTextBoxLabel, Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                                      AbreECriaSGI(strDlgLeg).ConstrucaoContorno_Fclf);
                }
                else if (iEvento == (int)EMenu1._SGIs_Fantomas_Org_Contorno3DFechadoIdNovo)
                {
                    strDlgLeg = "Abrir a Pilha SGI para preenchimento de conteúdo em região fechada...";
                    // Progress text for filling the enclosed 3D region.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Preenchendo o contreúdo da região 3D informada...", strTituloMensagens, strMensagemFecharSGI);
                    // Legend of the three-field form.
                    szs3_FclfLeg00 = new CSzs3D("Ids Envolvidos na Troca");
                    // Three labels: the new inner id, the contour id (unchanged by the swap) and a
                    // temporary background id that ends up as 0 outside the organ.
                    szs3_FclfLabels = new CSzs3D("Id Interno (Novo):",
                                                 "Id do Contorno (Velho: não muda na troca):",
                                                 "Id do Fundo Temporário (Trocado pelo 0 externo ao órgão):");
                    // With the defaults, the inner and contour ids are both 31, and 200 is the
                    // temporary background.
                    szs3_FclfValores = new CSzs3D("31", "31", "200");
                    // Text-box and label widths for this form.
                    ptr3dLarguras_FclfTextBoxLabel = new Point3D(500, 30, 300);
                    // PreencheConteudo1Orgao_Contorno3DFechado_Fclf is bound to the stack that was
                    // opened.
                    ProcessaESalvaSGI(ptr3dLarguras_FclfTextBoxLabel, Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                                      AbreECriaSGI(strDlgLeg).PreencheConteudo1Orgao_Contorno3DFechado_Fclf);
                }
                else if (iEvento == (int)EMenu1._SGIs_Fantomas_Org_ContornoIdNovo)
                {
                    strDlgLeg = "Abrir a Pilha SGI para preenchimento de conteúdo de um órgão...";
                    // Progress text for filling the contents of the given organ.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Preenchendo o contreúdo do órgão informado...", strTituloMensagens, strMensagemFecharSGI);
                    // Legend of the form.
                    szs3_FclfLeg00 = new CSzs3D("Ids Envolvidos na Troca");
                    // Two labels: the new inner id and the old contour id.
                    szs3_FclfLabels = new CSzs3D("Id Interno (Novo):", "Id do Contorno (Velho):");
                    // Defaults: inner id 132 filled inside contour id 102.
                    szs3_FclfValores = new CSzs3D("132", "102");
                    ProcessaESalvaSGI(ptr3dLarguras_FclfTextBoxLabel, Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                                      AbreECriaSGI(strDlgLeg).CriaConteudo1Orgao_Fclf);
                }
                else if (iEvento == (int)EMenu1._SGIs_Fantomas_Org_ContornoIdNovo_DeIdVelho_IDsVelhos)
                {
                    // Open and save captions for swapping a set of ids.
                    szs3_Dlg1Abrir1Salvar0 = new CSzs3D("Abrir pilha SGI para contrução de conteúdos em órgãos...", "Salvar a pilha  SGI com os conteúdos como...");
                    // Uses the shared strMensagemFecharSGI end prompt.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a nova pilha SGI...", Text, strMensagemFecharSGI);
                    // The single field asks how many ids will be swapped; the default is 5.
                    szs3_FclfLegLabelValor = new CSzs3D("Troca de uma coleção de ids em uma pilha SGI", "Nº de IDs:", "5");
                    // Title and legend of the id table.
                    szs3_PlhLegJanTab0 = new CSzs3D(Text, "Lista de Ids");
                    // Two columns pair each old id with its new id. No default table is supplied,
                    // unlike the other table branches.
                    strsNomesColunas_Plh = new string[] { "IDVelho", "IDNovo" };
                    // CriaConteudosOrgaos_Plh is the handler given to this overload, which takes
                    // only column names and no rows.
                    ProcessaESalvaSGI(Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0(),
                                      strsNomesColunas_Plh, CriaConteudosOrgaos_Plh);
                }
                else if (iEvento == (int)EMenu1._SGIs_Fantomas_Org_IdInterno_MC)
                {
                    strDlgLeg = "Abrir pilha SGI para ajuste de ids com técnicas MC...";
                    // Progress text for adjusting the voxel count with uniform Monte Carlo
                    // techniques.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Ajustando o nº de voxels com IdNovo usando técnicas MC Uniformes...", Text, strMensagemFecharSGI);
                    // Legend of the form.
                    szs3_FclfLeg00 = new CSzs3D("Dados para uso da técnica MC de ajuste");
                    // Three labels: target voxel count, adjusted id and ids to swap.
                    szs3_FclfLabels = new CSzs3D("Nº de Voxels IdAjustado na Saida:", "IdAjustado:", "VtIdsParaTroca:");
                    // Defaults: 100000 voxels with id 41, drawn from ids 2, 6, 42 and 48, written
                    // as a comma-separated list.
                    szs3_FclfValores = new CSzs3D("100000", "41", "2,6,42,48");
                    // AjustaID_MC_Fclf is bound to the opened stack.
                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaSGI(strDlgLeg).AjustaID_MC_Fclf);
                }
                else if (iEvento == (int)EMenu1._SGIs_Fantomas_Org_IdInterno_Mediana_MC)
                {
                    strDlgLeg = "Abrir pilha SGI para ajuste de ids com técnicas MC ponderadas...";
                    // Progress text for the weighted Monte Carlo adjustment that also removes
                    // small volumes.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Ajustando o nº de voxels, eliminando pequenos volumes com IdNovo + técnicas MC ponderadas...",
                                          Text, strMensagemFecharSGI);
                    // Legend of the form.
                    szs3_FclfLeg00 = new CSzs3D("Dados para uso da técnica MC de ajuste");
                    // The second label joins the adjusted id and the ids to swap into one field.
                    // The third label asks for odd filter dimensions.
                    szs3_FclfLabels = new CSzs3D("Nº de Voxels IdAjustado na Saida:", "IdAjustado + VtIdsParaTroca:", "Dimensões do Filtro Mediano (Ímpares):");
                    // Defaults: 368640 voxels, adjusted id 255 swapping with 0, and a 5×5×5 median
                    // filter.
                    szs3_FclfValores = new CSzs3D("368640", "255,0", "5,5,5");
                    // AjustaID_Mediana_MC_Fclf is bound to the opened stack.
                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaSGI(strDlgLeg).AjustaID_Mediana_MC_Fclf);
                }
                else if (iEvento == (int)EMenu1._SGIs_Fantomas_Org_IdInterno_Esferas_MC)
                {
                    strDlgLeg = "Abrir pilha SGI para adição de esferas em região delimitada...";
                    // Progress text and a prompt asking whether to save the changed phantom.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Adicionando, uniformemente, esferas na região delimitada...", Text, "O Nº de voxels com IdNovo foi adicionado.\nDeseja salvar o fantoma modificado?");
                    // Title and legend of the sphere table.
                    szs3_PlhLegJanTab0 = new CSzs3D("Adição de figuras geométricas", "Dados da região e das esferas");
                    // The region starts at 0,0,325 with size 478×258×105. New id 41 replaces ids
                    // 2,6,42,48, and "-" fills the unused cell. The last row asks for radii from 1
                    // to 3 and 7000 spheres.
                    mts2d_Plh = new string[4, 4] { { "Localização da Região", "0", "0", "325" }, { "Dimensões da Região", "478", "258", "105" },
                                                 { "IdNovo e VtIdsVelhos", "41", "2,6,42,48", "-" }, { "RaioMin, RaioMax e Qte de Esferas", "1", "3", "7000" } };
                    // Four headers for the table.
                    strsNomesColunas_Plh = new string[] { "Nome", "Colunas", "Linhas", "Fatias" };
                    // AdicionaEsferas_MC_Plh is bound to the stack opened with strDlgLeg.
                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0(), mts2d_Plh, strsNomesColunas_Plh, AbreECriaSGI(strDlgLeg).AdicionaEsferas_MC_Plh);
                }
                else if (iEvento == (int)EMenu1._SGIs_Fantomas_Org_IdInterno_IdViz_Primeiro)
                {
                    // Progress text for adjusting the voxel count using neighbouring ids.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Ajustando o nº de voxels usando ids vizinhos...", Text, strMensagemFecharSGI);
                    // One bundle holds both the open caption and the form legend, so no strDlgLeg
                    // is used here.
                    szs3_DlgLegFclfLeg0 = new CSzs3D("Abrir pilha SGI para ajuste de ids com técnicas determinísticas e/ou MC...", "Dados para uso das técnicas de ajuste");
                    // Two labels: target voxel count, then the organ id followed by its
                    // neighbouring ids.
                    szs3_FclfLabels = new CSzs3D("Nº de Voxels IdOrgao na Saida:", "VtIdOrgaoIdsVizinhos:");
                    // Defaults: 470000 voxels of organ 102, with neighbours 42 and 6.
                    szs3_FclfValores = new CSzs3D("470000", "102,42,6");
                    // This driver opens the stack itself and calls
                    // AjustaIDOrgaoComIDsVizinhos_Det_MC_Fclf.
                    AbreCriaProcessaESalvaSGI(Vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores(), AjustaIDOrgaoComIDsVizinhos_Det_MC_Fclf);
                }
                else if (iEvento == (int)EMenu1._SGIs_Fantomas_Org_IdContorno_IdInterno)
                {
                    strDlgLeg = "Abrir pilha SGI para ajuste de ids com técnicas determinísticas e/ou MC...";
                    // Progress text for adjusting the contour id against the inner id.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Ajustando idContorno com idInterno...", Text, strMensagemFecharSGI);
                    // Legend of the form.
                    szs3_FclfLeg00 = new CSzs3D("Dados para uso da técnica MC de ajuste");
                    // Two labels: target contour voxel count, then the contour and inner ids.
                    szs3_FclfLabels = new CSzs3D("Nº de Voxels IdContorno na Saida:", "VtIdContornoIdInterior:");
                    // Defaults: 200000 voxels, contour id 102 and inner id 132.
                    szs3_FclfValores = new CSzs3D("200000", "102,132");
                    // AjustaIDContornoIDInterior_Det_MC_Fclf is bound to the opened stack.
                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaSGI(strDlgLeg).AjustaIDContornoIDInterior_Det_MC_Fclf);
                }
            }
            else if (iEvento == (int)EMenu1._Dat_PlhTab_DI_Doses_MC_Orgaos)
            {
                // The caption asks for one of the dosimetry data files. The driver name says
                // several DAT files are read.
                szs3_Dlg1Abrir1Salvar0 = new CSzs3D("Abrir um dos Arquivos de Dados de Dosimetria Interna...", "Salvar Arquivo TXT com Dados de Dosimetria Interna...");
                // Progress text and end prompt for the internal dosimetry table.
                szs3_JanExecucaoPadraoFim = new CSzs3D("Organizando e salvando dados de Dosimetria Interna...",
                                      strTituloMensagens, "O arquivo TXT com a tabela de dados foi salvo.\nDeseja fechar o aplicativo?");
                // SalvaDadosDI_DoseAA_Orgaos_Energias writes the table of organs and energies.
                AbreDATAsCriaProcessaESalvaTXT(Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim(), SalvaDadosDI_DoseAA_Orgaos_Energias);
            }
            else if (iEvento < 250)
            {
                // Micro-CT and filtering tools, with codes 190 to 249.
                if (iEvento == (int)EMenu1._MicroCT_MaisProximo_PilhaOssoTrabecularBinaria_MC)
                {
                    strDlgLeg = "Abrir a Pilha SGI para reconstrução...";
                    // Uses the shared strMensagemFecharSGI end prompt.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Reconstruindo a pilha SGI...", strTituloMensagens, strMensagemFecharSGI);
                    // Legend of the form.
                    szs3_FclfLeg00 = new CSzs3D(strTituloMensagens);
                    // A single label covers the reconstruction angles in degrees.
                    szs3_FclfLabels = new CSzs3D("Dados para a Reconstrução - Ângulos (em graus)");
                    // Two angle defaults: 180 and 1.
                    szs3_FclfValores = new CSzs3D("180", "1");
                    ProcessaESalvaSGI(ptr3dLarguras_FclfTextBoxLabel, Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaSGI(strDlgLeg).MicroDoseOssea_Fclf);
                }
                else if (iEvento == (int)EMenu1._PilhaSGI_ApagaFatiasNulas)
                {
                    strDlgLeg = "Abrir pilha SGI para apagar fatias nulas...";
                    // Progress text for deleting empty slices.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Apagando fatias nulas na pilha SGI de entrada...", strTituloMensagens, strMensagemFecharSGI);
                    // The execution bundle is passed directly, since no input form is needed.
                    // ApagaFatiasNulas is bound to the opened stack.
                    ProcessaESalvaSGI(szs3_JanExecucaoPadraoFim, AbreECriaSGI(strDlgLeg).ApagaFatiasNulas);
                }
                else if (iEvento == (int)EMenu1._PilhaSGI_Filtragem_Recortes_TransformacoesInterpolacoes)
                {
                    // This branch and the next two use the same driver with a single open caption;
                    // only the handler differs.
                    szs3_DlgLeg00 = new CSzs3D("Abrir a pilha SGI para filtragens...");
                    // End prompt after the input stack is filtered and saved.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Realizando diversas filtragens sobre a pilha SGI de entrada...", Text, "A pilha de entrada foi filtrada e salva.\nDeseja fechar o DIP?");
                    // FiltragemCompostaDiversas runs the filters.
                    AbreCriaSGIProcessaESalvaSGIs(Vtszs3_DlgLeg00_JanExecucaoPadraoFim(), FiltragemCompostaDiversas);
                }
                else if (iEvento == (int)EMenu1._PilhaSGI_CortaBlocoOssoTrabecular_MC)
                {
                    // Open caption for cutting the block.
                    szs3_DlgLeg00 = new CSzs3D("Abrir a Pilha SGI para cortar o bloco...");
                    // The block is searched for at random in the input stack.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Procurando, aleatoriamente, na pilha SGI de entrada, o bloco solicitado...",
                                          Text, "O bloco cortado na pilha de entrada foi salvo.\nDeseja fechar o DIP?");
                    // CortaVolumeOssoTrabecular_MC cuts and saves the block.
                    AbreCriaSGIProcessaESalvaSGIs(Vtszs3_DlgLeg00_JanExecucaoPadraoFim(), CortaVolumeOssoTrabecular_MC);
                }
                else if (iEvento == (int)EMenu1._SGIs_FDPU_MC_CortaVolume_FormaCubica)
                {
                    // Open caption for cutting the micro-CT blocks.
                    szs3_DlgLeg00 = new CSzs3D("Abrir a pilha SGI para cortar os blocos das micro-CTs...");
                    // Progress text and end prompt for the cuts.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Realizando os cortes...", Text, "Os volumes cortados na pilha de entrada foram salvos.\nDeseja fechar o DIP?");
                    // CriaESalvaMicroCTs cuts and saves the volumes.
                    AbreCriaSGIProcessaESalvaSGIs(Vtszs3_DlgLeg00_JanExecucaoPadraoFim(), CriaESalvaMicroCTs);
                }
                else if (iEvento == (int)EMenu1._BMP_Caipira_BinarizacaoDeBMPsMonocromaticas_Id0)
                {
                    // The selected image is one of a set of monochrome binary images whose
                    // background id is 0.
                    szs3_DlgLegFclfLeg0 = new CSzs3D("Selecione uma das imagens monocromáticas e binárias com idFundo = 0...", "Polimento e ajuste de imagens binárias");
                    // The end prompt keeps {0} and {1} slots for the voxel and face counts.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Polindo e ajustando as imagens monocromáticas e binárias...",
                                          Text, "O arquivo BIN (e o SGI) foram ajustados com {0} voxels BSC e {1} faces BSC.\nDeseja fechar o aplicativo?");
                    // Three labels: target percentage of id 255, allowed deviation and output base
                    // name.
                    szs3_FclfLabels = new CSzs3D("% de Voxels Id = 255 na Saida:", "% do Desvio de Id = 255:", "Nome Base de Saída:");
                    // Defaults: 51,420 % of id 255 with a 0,100 % deviation. Both use a comma as
                    // the decimal mark.
                    szs3_FclfValores = new CSzs3D("51,420", "0,100", "CalotaAjustada_FV");
                    // CriaProcessaESalvaImagensBinariasAjustadas_MC_Fclf polishes and saves the
                    // images.
                    AbreCriaBMPsProcessaESalvaBMPs(Vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores(), CriaProcessaESalvaImagensBinariasAjustadas_MC_Fclf);
                }
                else if (iEvento == (int)EMenu1._SGIs_BIN_FDPU_MC_BMP_EliminaIsolados)
                {
                    // Open caption, save caption and form legend for the BIN stack.
                    szs3_Dlg1Abrir1Salvar1FclfLeg = new CSzs3D("Abrir uma pilha BIN para eliminar voxels isolados, usando vizinhança 3x3x3 e mantendo o % de 255...",
                                                               "Salvar pilha BIN como...", "Ajuste das espessuras de trabéculas");
                    // The end prompt keeps four slots: hours, voxel count, face count and bone
                    // percentage.
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Conectando voxels isolados e reajustando a pilha BIN...",
                                          Text, "Os arquivos BIN e SGI foram criados em {0} horas e salvos com {1} voxels BSC, {2} faces BSC e {3} % de voxels de osso.\nDeseja fechar o programa?");
                    // The first label packs four settings into one field: orthogonal neighbours
                    // (at most 6), 26-neighbours, an output count and a limit percentage.
                    szs3_FclfLabels = new CSzs3D("NMinVizOrtogonais (n<=6), NMinViz26, NFanbinParaListSaida, percTrueLimiteList:", "Nº de voxels e de faces BSC:", "% de voxels de osso desejado:");
                    // The defaults come from CFantomaBIN.ObtemSzs3dOssoTrabecular, not literals.
                    // Its out parameter, declared inline, supplies the bone id passed to the
                    // driver.
                    szs3_FclfValores = CFantomaBIN.ObtemSzs3dOssoTrabecular(out EnumIdOssoTrabecular VtIdOssoTrabecular);
                    // Text-box and label widths for this form.
                    ptr3dLarguras_FclfTextBoxLabel = new Point3D(600, 100, 400);
                    // The static CFantomaBIN.AjustaEspessurasTrabecularesFanbin_MC is the handler,
                    // taking the bone id alongside the bundle.
                    AbreCriaProcessaESalvaBIN(ptr3dLarguras_FclfTextBoxLabel, VtIdOssoTrabecular, Vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores(),
                                              CFantomaBIN.AjustaEspessurasTrabecularesFanbin_MC);
                }
            }
            // Runs after every branch, and also when no code matched. It sets the cursor back to
            // default only if some step left it otherwise.
            if (Cursor != Cursors.Default)
                Cursor = Cursors.Default;
        }
    }
}
