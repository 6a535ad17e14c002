/*
 * Holds state shared by the Form1 class, which derives from CForm. The shared state includes a
 * drawing flag, a background image, column width percentages, an input list, dialog captions, a
 * set of CSzs2D, CSzs3D and CSzs4D objects, button and radio-button labels, and a large tree of
 * classic Windows Forms menu objects with one timer. No logic runs here, and every field is
 * private, so only code inside Form1 can read or set them. bDesenhar and imagemFundo are readonly:
 * only an initializer or a Form1 constructor can set them, and they stay fixed afterwards. Every
 * other field can be reassigned at any time. No field has an initializer, so each starts as null
 * (false for the bool) until Form1 code assigns it, and any member access before then throws
 * NullReferenceException.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using QualaLor;

namespace DIP
{
    public partial class Form1 : CForm
    {
        #region Parâmetros compartilhados

        /// <summary>Flag que quando colocada em false, desativa os desenhamentos básicos durante o aplicativo.</summary>
        private readonly bool bDesenhar;

        /// <summary>Vetor de inteiros com as proporções da largura da coluna em porcentagem.</summary>
        private int[] vtiLarguraColunaPorCento_Plh;

        /// <summary>Imagem de fundo para a interface do aplicativo.</summary>
        private readonly Image imagemFundo;

        /// <summary>Lista com entradas.</summary>
        private ArrayList listaEntrada_Plh;

        /// <summary>Legenda da DLG 2D usado na visualização dos relatórios dos algoritmos.</summary>
        private string strDlgLeg;

        /// <summary>
        /// Szs2D usado na visualização dos relatórios dos algoritmos.
        /// Similar ao que temos na biblioteca que é o CSz3D...
        /// </summary>
        private CSzs2D szs2_DlgLegJanLeg;

        /// <summary>Szs3D usado na visualização da execução do aplicativo.</summary>
        private CSzs3D szs3_JanExecucaoPadraoFim,
            szs3_FclfLegLabelValor,
            szs3_FclfLegPlhLeg0,
            szs3_FclfLegPlhLegTab,
            szs3_FclfLeg00,
            szs3_FclfLabels,
            szs3_FclfValores,
            szs3_FclfLegCrbJan0,
            szs3_FclfLegCrbJanGrp,
            szs3_PlhLegJanTab0,
            szs3_PlhLegTabBotao,
            szs3_VDLegValores0,
            szs3_DlgLeg00,
            szs3_Dlg2Abrir0,
            szs3_Dlg3Abrir,
            szs3_DlgLegFclfLeg0,
            szs3_DlgLegFclfLegCrbLeg,
            szs3_DlgLegPlhLeg0,
            szs3_DlgLegCrbLeg0,
            szs3_DlgLegCrbLegPlhLeg,
            szs3_Dlg1Abrir1Salvar0,
            szs3_Dlg2Abrir1Salvar,
            szs3_Dlg1Abrir1Salvar1FclfLeg,
            szs3_Dlg2AbrirFclfLeg,
            szs3_Dlg2AbrirPlhLeg,
            szs3_CrbLeg00,
            szs3_CrbJanGrp0;

        /// <summary>Szs4D usado na visualização da execução do aplicativo.</summary>
        private CSzs4D szs4_PlhLegJanExecucaoPadraoFim, szs4_Dlg4Abrir, szs4_JanExecucaoPadraoFim0;

        /// <summary>Matriz de strings com os botões e legendas para interagir com o usuário.</summary>
        private string[,] mts2d_Plh;

        /// <summary>Vetor de strings com os nomes das colunas dos botões.</summary>
        private string[] strsNomesColunas_Plh;

        /// <summary>Vetor de strings com os nomes das legendas dos radio buttons.</summary>
        private string[] strsLegsRadioButton;

        #endregion Parâmetros compartilhados

        #region Menus  

        /// <summary>
        /// Root of the menu tree. A MainMenu appears on the window only once it is assigned to the
        /// form's Menu property, so declaring it here shows nothing by itself. The top-level menus
        /// appear in the order they sit in its MenuItems collection, not in the order of the field
        /// declarations below.
        /// </summary>
        private MainMenu mainMenuDIP;
        /// <summary>
        /// The order of these declarations means nothing to the compiler or to the menu layout. An
        /// item appears where it was added to a parent's MenuItems collection, so reordering fields
        /// changes nothing on screen. Renaming or deleting a field breaks every reference to it in
        /// Form1 at compile time.
        /// </summary>
        private MenuItem menuItemFundamentos;
        /// <summary>
        /// Named items like this one and numbered items like menuItem85 are the same type. The
        /// number in a name is not an index and ties the item to no position in the menu, so the
        /// gaps in the numbering further down have no effect.
        /// </summary>
        private MenuItem menuItemConversoes; 
        private MenuItem menuItem85; // conversão SGI <- TXT AR 2D+T 
        private MenuItem menuItemReamostragens; 
        /// <summary>
        /// Uncommented numbered items such as this one get their role only from the Text and Click
        /// handler given to them at run time. The field name says nothing about it, so look up
        /// where the field is assigned before reusing or removing it.
        /// </summary>
        private MenuItem menuItem3; 
        private MenuItem menuItemAdicoes; 
        private MenuItem menuItemAdicoesBMPBMP; 
        private MenuItem menuItem35; // menu AR 2D
        private MenuItem menuItemAdicoesSGIXYZ; 
        private MenuItem menuItem76; // menu AR 3D 
        private MenuItem menuItemAdicoesSGISGI; 
        private MenuItem menuItem4; 
        private MenuItem menuItemCortes; 
        private MenuItem menuItemCortarAreaBMP; 
        private MenuItem menuItemCortarAreaMouseBMP; 
        private MenuItem menuItem93; // menu corte 2D 
        private MenuItem menuItemCortarAreaTecladoBMP; 
        private MenuItem menuItem38; 
        /// <summary>
        /// A parent item's Visible and Enabled settings govern access to everything beneath it.
        /// Hiding or disabling a group item such as this one puts its whole submenu out of reach,
        /// even if each child stays enabled.
        /// </summary>
        private MenuItem menuItemCortarNAreas; 
        private MenuItem menuItem88; // menu corte 2D de N polígonos 
        private MenuItem menuItemCortarVolume; 
        private MenuItem menuItem37; // menu seccionamento 3D 
        private MenuItem menuItemTrocar; 
        private MenuItem menuItemTrocasBMP; 
        private MenuItem menuItemTrocasSGI; 
        private MenuItem menuItem7; 
        private MenuItem menuItemProjecoes; 
        private MenuItem menuItemProjecaoFrontal; 
        private MenuItem menuItemProjecaoLateral; 
        private MenuItem menuItemProjecaoMedia; 
        private MenuItem menuItem95; 
        private MenuItem menuItemSeccaoObliqua; 
        private MenuItem menuItem41; 
        private MenuItem menuItemRotacoes; 
        private MenuItem menuItemRotacoesBMP; 
        private MenuItem menuItem77; 
        private MenuItem menuItemRotacoesSGI; 
        private MenuItem menuItem78; 
        /// <summary>
        /// Each field holds only a reference. Assigning a new MenuItem to a field after the menu
        /// has been built does not replace the object already in the tree. The parent's MenuItems
        /// collection keeps its own reference, so the window keeps showing the old item until the
        /// collection itself is changed.
        /// </summary>
        private MenuItem menuItemQuantizacao; 
        private MenuItem menuItemQuantizacaoImagem; 
        private MenuItem menuItem51; 
        private MenuItem menuItemQuantizacaoSGI2D; 
        private MenuItem menuItem52; 
        private MenuItem menuItemQuantizacaoSGI3D; 
        private MenuItem menuItem5; 
        private MenuItem menuItemImprimir; 
        private MenuItem menuItem16; 
        private MenuItem menuItemFecharPrograma; 
        private MenuItem menuItemVisualizacoes; 
        private MenuItem menuItemVisualBMP; 
        private MenuItem menuItem40; // menu imagens 
        private MenuItem menuItemVisualSGI; 
        private MenuItem menuItem50; // menu sgi 2d 
        private MenuItem menuItemVisualizarGrafico; 
        private MenuItem menuItem23; 
        private MenuItem menuItemHist; 
        private MenuItem menuItemHistBMP; 
        private MenuItem menuItemHistComFundoBMP; 
        private MenuItem menuItem86; // menu histograma 2D de cinza (não é 1D porque tem o fundo) 
        private MenuItem menuItemHistSemFundoBMP; 
        private MenuItem menuItem80; // menu histograma 2D de cores 
        private MenuItem menuItemHistSGI; 
        private MenuItem menuItemHistComFundoSGI; 
        private MenuItem menuItem81; // menu histograma 3D de cinza 
        private MenuItem menuItemHistSemFundoSGI; 
        /// <summary>
        /// Groups such as this one and menuItemDominioFrequencias further down are ordinary
        /// MenuItem fields like any leaf entry. Whether an item acts as a submenu depends only on
        /// whether other items have been added to its MenuItems collection.
        /// </summary>
        private MenuItem menuItemDominioEspacial; 
        private MenuItem menuItemDominioEspacialCT; 
        private MenuItem menuItemTransformacoesCTBMP; 
        private MenuItem menuItem69; // menu 3 pontos exponencial 
        private MenuItem menuItemTransformacoesCTSGI;
        private MenuItem menuItemTransformacoesCTSGINegativo;
        private MenuItem menuItem17; 
        private MenuItem menuItemTransformacoesCTSGILinear2D; 
        private MenuItem menuItemTransformacoesCTSGILinear3D; 
        private MenuItem menuItem46;
        private MenuItem menuItemTransformacoesCTSGILog;
        private MenuItem menuItem22; 
        private MenuItem menuItemTransformacoesCTSGIPotencial;
        private MenuItem menuItem56;
        private MenuItem menuItemTransformacoesCTSGITresFuncoes;
        private MenuItem menuItem8; 
        private MenuItem menuItemEqualizacao; 
        private MenuItem menuItemEqualizacaoBMP; 
        private MenuItem menuItemEqualizacaoFunc;
        private MenuItem menuItemNGraficos;
        private MenuItem menuItem10; 
        private MenuItem menuItemEqualizacaoSGI2D; 
        private MenuItem menuItemEqualizacaoSGI3D; 
        private MenuItem menuItem74; 
        /// <summary>
        /// An item with no Click subscriber does nothing when chosen. So a field declared and shown
        /// in the menu but never wired to a handler gives the user a silent entry rather than an
        /// error.
        /// </summary>
        private MenuItem menuItemEstatisticas;
        private MenuItem menuItemSigmaLocal;
        private MenuItem menuItem15; 
        private MenuItem menuItemBinaria; 
        private MenuItem menuItem13; 
        private MenuItem menuItemOpLogicas; 
        private MenuItem menuItemOpAritmeticas; 
        private MenuItem menuItemSubtracao;
        private MenuItem menuItem27; 
        private MenuItem menuItem26; 
        private MenuItem menuItemIMObter;
        private MenuItem menuItem28; 
        private MenuItem menuItemRuido; 
        private MenuItem menuItem29; 
        private MenuItem menuItemImagensSemRuidos; 
        private MenuItem menuItem45; 
        private MenuItem menuItemAdicao;
        private MenuItem menuItem72;
        private MenuItem menuItemMultiplicacao; 
        private MenuItem menuItem18; 
        /// <summary>
        /// Because every field here is private, code outside Form1, such as a separate dialog
        /// class, cannot reach these items directly. It must be handed the MenuItem or a value from
        /// it.
        /// </summary>
        private MenuItem menuItemFiltrosLineares; 
        private MenuItem menuItemFiltrosMediasAritmetica; 
        private MenuItem menuItemFiltrosMediasAritmeticasBMP; 
        private MenuItem menuItem47; // menu media aritmetica 2D 
        private MenuItem menuItemFiltrosMediasAritmeticasSGI; 
        private MenuItem menuItem44; // menu media aritmetica 3D 
        private MenuItem menuItemFiltrosMediasGeometrica; 
        private MenuItem menuItemFiltrosMediasGeometricasBMP; 
        private MenuItem menuItem9; // menu media Geometrica 2D 
        private MenuItem menuItemFiltrosMediasGeometricasSGI; 
        private MenuItem menuItem58; // menu media Geometrica 3D 
        private MenuItem menuItemFiltrosMediasHarmonica; 
        private MenuItem menuItemFiltrosMediasHarmonicaBMP; 
        private MenuItem menuItem61; // menu media Harmonica 2D 
        private MenuItem menuItemFiltrosMediasContraHarmonica; 
        private MenuItem menuItemFiltrosMediasContraHarmonicaBMP; 
        /// <summary>
        /// Menu items are tied to the form's window. Changes made from a worker thread, such as one
        /// started through System.Threading, should be marshalled to the form's thread with Invoke
        /// rather than made in place.
        /// </summary>
        private MenuItem menuItemNaoLineares; 
        private MenuItem menuItemFiltrosMedianas; 
        private MenuItem menuItemFiltrosMedianasBMP; 
        private MenuItem menuItem59; // menu mediana 2D 
        private MenuItem menuItemFiltrosMedianasSGI; 
        private MenuItem menuItem90; // menu mediana 3D 
        private MenuItem menuItemFiltrosMin; 
        private MenuItem menuItemFiltrosMinBMP; 
        private MenuItem menuItem67;  // menu min 2D 
        private MenuItem menuItemFiltrosMinSGI; 
        private MenuItem menuItem91; // menu min 3D 
        private MenuItem menuItemFiltrosMax; 
        private MenuItem menuItemFiltrosMaxBMP; 
        private MenuItem menuItemFiltrosMaxDuasBMP; 
        private MenuItem menuItem97; // menu max 2D 
        private MenuItem menuItemFiltrosMaxSGI; 
        private MenuItem menuItemFiltrosMaxDuasSGI; 
        private MenuItem menuItem62; // menu max 3D 
        private MenuItem menuItemFiltrosMinMax; 
        private MenuItem menuItemFiltrosMinMaxBMP; 
        private MenuItem menuItem75; // menu minmax 2D 
        private MenuItem menuItemFiltrosAlfaTrimmed; 
        private MenuItem menuItemAlfaTrimmedBMP; 
        private MenuItem menuItem79; // menu alfatriummed 2D 
        private MenuItem menuItemFiltrosAdaptaveis; 
        private MenuItem menuItemFiltrosAdaptaveisMedias; 
        private MenuItem menuItemFiltrosAdaptaveisMediasBMP; 
        private MenuItem menuItem84; 
        private MenuItem menuItemFiltrosAdaptaveisMedianas; 
        private MenuItem menuItemFiltrosAdaptaveisMedianasBMP; 
        private MenuItem menuItem87; 
        private MenuItem menuItemFiltrosAdaptaveisMedianasSGI; 
        private MenuItem menuItem20; 
        /// <summary>
        /// Changing an item's Text at run time changes only its caption. Any code that chooses
        /// behaviour by comparing Text strings would then stop matching, while code that compares
        /// the sender against these field references keeps working.
        /// </summary>
        private MenuItem menuItemFiltrosDerivadas; 
        private MenuItem menuItemFiltrosDerivadasBMP; 
        private MenuItem menuItemFiltrosDerivadasBMPGradienteSobel2D; 
        private MenuItem menuItem64; 
        private MenuItem menuItemFiltrosDerivadasBMPLaplaciano; 
        private MenuItem menuItem1; 
        private MenuItem menuItemFiltrosDerivadasSGI; 
        private MenuItem menuItemFiltrosDerivadasSGIGradienteSobel2D; 
        private MenuItem menuItemFiltrosDerivadasSGIGradienteSobel3D; 
        private MenuItem menuItem65; 
        private MenuItem menuItemFiltrosDerivadasSGILaplaciano2D; 
        private MenuItem menuItemFiltrosDerivadasSGILaplaciano3D; 
        private MenuItem menuItem73; 
        private MenuItem menuItemRuidos; 
        private MenuItem menuItemRuidosAdicao; 
        private MenuItem menuItemRuidosAdicaoBMP; 
        private MenuItem menuItemRuidosAdicaoExponencialBMP; 
        private MenuItem menuItem94; 
        private MenuItem menuItemRuidosAdicaoErlangBMP; 
        private MenuItem menuItem96; 
        private MenuItem menuItemRuidosAdicaoGaussBMP; 
        private MenuItem menuItem98; 
        private MenuItem menuItemRuidosAdicaoImpulsoBMP; 
        private MenuItem menuItem100; 
        private MenuItem menuItemRuidosAdicaoLaplaceBMP; 
        private MenuItem menuItem102; 
        private MenuItem menuItemRuidosAdicaoRayleighBMP; 
        private MenuItem menuItem104; 
        private MenuItem menuItemRuidosAdicaoUniformeBMP; 
        private MenuItem menuItem82; 
        private MenuItem menuItemRuidosMultiplicacao; 
        private MenuItem menuItemRuidosMultiplicacaoBMP; 
        private MenuItem menuItemRuidosMultiplicacaoGaussBMP; 
        /// <summary>
        /// Another group item among the flat field list. The fields keep no record of which item is
        /// whose child, so the hierarchy can only be rebuilt from the MenuItems collections, not
        /// from these declarations.
        /// </summary>
        private MenuItem menuItemDominioFrequencias; 
        private MenuItem menuItemEspectroFourier; 
        private MenuItem menuItemEspectroFourierBMP; 
        private MenuItem menuItem89; 
        private MenuItem menuItemEspectroFourierSGI; 
        private MenuItem menuItem36; 
        private MenuItem menuItem92; 
        private MenuItem menuItemFiltrosPoliAgucamento; 
        private MenuItem menuItem103; 
        private MenuItem menuItemFiltroHomomorficoBMP; 
        private MenuItem menuItem106; 
        private MenuItem menuItemFiltrosRuidosPeriodicos; 
        /// <summary>
        /// Two members with the same name in one class fail to compile, even across partial
        /// declarations. A new item therefore needs a name not used anywhere in Form1, named or
        /// numbered.
        /// </summary>
        private MenuItem menuItemSegmentacoes; 
        private MenuItem menuItemSegmentacoesLimiar; 
        private MenuItem menuItemSegmentacoesLimiarBMP; 
        private MenuItem menuItemSegmentacoesLimiarBMPCT; 
        private MenuItem menuItem39; // menu limiarização 2D 
        private MenuItem menuItemSegmentacoesLimiarBMPPerc; 
        private MenuItem menuItem53; 
        private MenuItem menuItemSegmentacoesLimiarSGI; 
        private MenuItem menuItemSegmentacoesLimiarSGICT;
        private MenuItem menuItemSegmentacoesLimiarSGICTMediaLocal; 
        private MenuItem menuItemSegmentacoesLimiarSGICTMedianaLocal; 
        private MenuItem menuItemSegmentacoesLimiarSGICTModaLocal; 
        private MenuItem menuItem70; // menu limiarização 3D 
        private MenuItem menuItemSegmentacoesLimiarSGIBMPPerc; 
        private MenuItem menuItemSegmentacoesLimiarSGIPerc; 
        private MenuItem menuItem12; 
        private MenuItem menuItemSegmentacoesDeteccao; 
        private MenuItem menuItemSegmentacoesDeteccaoBMPLinhas; 
        private MenuItem menuItemSegmentacoesDeteccaoBMPLinhasHorizontais; 
        private MenuItem menuItem14; 
        private MenuItem menuItemSegmentacoesFusaoRegioes3D; 
        private MenuItem menuItem49; // menu fusão de regiões 3D 
        /// <summary>
        /// The menu tree reaches beyond image-processing entries into application-specific groups
        /// such as this one. That grouping comes from the MenuItems collections, not from where the
        /// field is declared.
        /// </summary>
        private MenuItem menuItemTesesRadioiodoterapia;
        private MenuItem menuItem54; 
        private MenuItem menuItem68; 
        private MenuItem menuItemMicroDoseOssea;
        private MenuItem menuItemMicroDoseOsseaReconstrucaoSGI; // menu reconstrução SGI 
        private MenuItem menuItem71; 
        private MenuItem menuItemMicroDoseOsseaApagarZerosSGI; // menu apagar zeros SGI 
        /// <summary>
        /// Written with its full namespace because both System.Threading and System.Windows.Forms
        /// are imported and each defines a Timer class, so a bare Timer would be ambiguous and fail
        /// to compile. This Windows Forms timer raises Tick on the UI thread through the message
        /// loop. A Tick handler can therefore touch controls and these menu items directly, but a
        /// slow handler freezes the window. The timer does nothing until Enabled is true or Start
        /// is called. Interval is in milliseconds, so 500 means about two ticks per second.
        /// </summary>
        private System.Windows.Forms.Timer timerCriarSGI; 
        private MenuItem menuItem113; 
        private MenuItem menuItemVisualSGI_CT; 
        private MenuItem menuItem6; 
        private MenuItem menuItemVisualSGI_TabelaCores; 
        private MenuItem menuItem63; 
        private MenuItem menuItem25;
        private MenuItem menuItem30;
        private MenuItem menuItem99;
        private MenuItem menuItem101;
        private MenuItem menuItem108;
        private MenuItem menuItem109;
        private MenuItem menuItem110;
        private MenuItem menuItem111;
        private MenuItem menuItemFractualBloco; // menu 2D/3D fractual de blocos
        private MenuItem menuItem112; 
        private MenuItem menuItemFiltrosDerivadasBMPPerfilHoz; 
        private MenuItem menuItem60; 
        private MenuItem menuItem83; 
        private MenuItem menuItem114; 
        private MenuItem menuItem115; 
        private MenuItem menuItem116; 
        private MenuItem menuItem117; 
        private MenuItem menuItem118; 
        private MenuItem menuItem119; 
        private MenuItem menuItem120; 
        private MenuItem menuItem121; 
        private MenuItem menuItem122; 
        private MenuItem menuItem123; 
        private MenuItem menuItem124; 
        private MenuItem menuItem126; 
        private MenuItem menuItem127; 
        private MenuItem menuItemFDPUniformeBloco; // menu FDP uniforme: bloco 
        private MenuItem menuItem130; 
        private MenuItem menuItemFDPUniformeBlocoSementes;
        /// <summary>
        /// Commented leaf entries like this one are still just captions and handlers. The comment
        /// records the entry's menu text, and the actual work happens only in whatever Click
        /// handler is attached.
        /// </summary>
        private MenuItem menuItemNumerosPrimos; // menu números primos 
        private MenuItem menuItem135; 
        private MenuItem menuItemMicroDoseOsseaFiltragemCompostaSGI; // menu filtragem composta SGI
        private MenuItem menuItem136; 
        private MenuItem menuItemContagens; 
        private MenuItem menuItemContagensSGI; 
        private MenuItem menuItemContagemBMP; 
        private MenuItem menuItem137; 
        private MenuItem menuItemAdicoesNBMP; 
        private MenuItem menuItem139; 
        private MenuItem menuItemProjecaoIntegral; 
        private MenuItem menuItem138; 
        private MenuItem menuItemTransformacoesCTSGITresFuncoes4; // menu 4 pontos
        private MenuItem menuItem140; 
        private MenuItem menuItemApagarNFatias; // menu corte das fatias do fantoma ósseo 
        private MenuItem menuItem141; 
        private MenuItem menuItemMicroDoseOsseaCortarFantomaSGI;
        private MenuItem menuItemMicroDoseOsseaVoxels; 
        private MenuItem menuItem142; 
        private MenuItem menuItemParalelepipedo1Id; 
        private MenuItem menuItemParalelepipedoNId; 
        private MenuItem menuItemCortarNVolumes; 
        private MenuItem menuItemModelosDeCores; 
        private MenuItem menuItemVisualRGB; 
        private MenuItem menuItem143; 
        private MenuItem menuItemParalelepipedoIdsNaoNulos; 
        private MenuItem menuItem145; 
        private MenuItem menuItemSegmentacoesNLimiaresSGICT; 
        private MenuItem menuItem146; 
        private MenuItem menuItem148; 
        private MenuItem menuItemSegmentacoesNLimiaresBMPCT; // menu N limiares 3D 
        /// <summary>
        /// Items for the same operation on different input kinds, such as menuItemAdicaoBMP and
        /// menuItemAdicaoSGI, are separate objects with their own events. Enabling, hiding or
        /// handling one has no effect on the other.
        /// </summary>
        private MenuItem menuItemAdicaoBMP; 
        private MenuItem menuItem150; 
        private MenuItem menuItemAdicaoSGI; 
        private MenuItem menuItem155; 
        private MenuItem menuItem165; 
        private MenuItem menuItem151; 
        private MenuItem menuItem152; 
        private MenuItem menuItem153; 
        private MenuItem menuItem154; 
        private MenuItem menuItem156; 
        private MenuItem menuItem157; 
        private MenuItem menuItem158; 
        private MenuItem menuItem159; 
        private MenuItem menuItem160; 
        private MenuItem menuItem161; 
        private MenuItem menuItem162; 
        private MenuItem menuItem163; 
        private MenuItem menuItem164; 
        /// <summary>
        /// The numbering is not kept in order: menuItem167 is declared before menuItem166, and
        /// menuItem2 appears between menuItem175 and menuItem176. Neither the compiler nor the menu
        /// gives these orders any meaning.
        /// </summary>
        private MenuItem menuItem167; 
        private MenuItem menuItem166; 
        private MenuItem menuItem168; 
        private MenuItem menuItem169; 
        private MenuItem menuItem170; 
        private MenuItem menuItem171; 
        private MenuItem menuItem172; 
        private MenuItem menuItem173; 
        private MenuItem menuItem174; 
        private MenuItem menuItem175; 
        private MenuItem menuItem2; 
        private MenuItem menuItem176; 
        private MenuItem menuItem177; 
        private MenuItem menuItem178; 
        private MenuItem menuItem180; 
        private MenuItem menuItem179; 
        private MenuItem menuItem181; 
        private MenuItem menuItem11; 
        private MenuItem menuItem182; 
        private MenuItem menuItem185; 
        private MenuItem menuItem183; 
        private MenuItem menuItem186; 
        private MenuItem menuItem184; 
        private MenuItem menuItem187; 
        private MenuItem menuItem188; 
        private MenuItem menuItem55; 
        private MenuItem menuItem189; 
        private MenuItem menuItem190;
        private MenuItem menuItem206;
        private MenuItem menuItem207;
        private MenuItem menuItem208;
        private MenuItem menuItem209;
        private MenuItem menuItem205;
        private MenuItem menuItem191;
        private MenuItem menuItem200;
        private MenuItem menuItem201;
        private MenuItem menuItem202;
        private MenuItem menuItem214;
        private MenuItem menuItem32;
        private MenuItem menuItem33;
        private MenuItem menuItem34;
        private MenuItem menuItem134;
        private MenuItem menuItem192;
        private MenuItem menuItem193;
        private MenuItem menuItem194;
        private MenuItem menuItem195;
        private MenuItem menuItem196;
        private MenuItem menuItem197;
        private MenuItem menuItem198;
        private MenuItem menuItem199;
        private MenuItem menuItem203;
        private MenuItem menuItem204;
        private MenuItem menuItem210;
        private MenuItem menuItem211;
        private MenuItem menuItem215;
        private MenuItem menuItem216;
        private MenuItem menuItem217;
        private MenuItem menuItem218;
        private MenuItem menuItem219;
        private MenuItem menuItem220;
        private MenuItem menuItem221;
        private MenuItem menuItem222;
        private MenuItem menuItem223;
        private MenuItem menuItem224;
        private MenuItem menuItem225;
        private MenuItem menuItem226;
        private MenuItem menuItem227;
        private MenuItem menuItem228;
        private MenuItem menuItem229;
        /// <summary>
        /// One of the few named fields in the long numbered run that follows. Named and numbered
        /// items behave identically, so a name alone does not show how important an entry is or
        /// where it sits.
        /// </summary>
        private MenuItem menuItemMascaras; 
        private MenuItem menuItem231;
        private MenuItem menuItem233;
        private MenuItem menuItem234;
        private MenuItem menuItem235;
        private MenuItem menuItem236;
        private MenuItem menuItem237;
        private MenuItem menuItem238;
        private MenuItem menuItem239; 
        private MenuItem menuItem240;
        private MenuItem menuItem241;
        private MenuItem menuItem244;
        private MenuItem menuItem245;
        private MenuItem menuItem246;
        private MenuItem menuItem252;
        private MenuItem menuItem254;
        private MenuItem menuItem253;
        private MenuItem menuItem251;
        private MenuItem menuItem255;
        private MenuItem menuItem247;
        private MenuItem menuItem249;
        private MenuItem menuItem248;
        private MenuItem menuItem258;
        private MenuItem menuItem256;
        private MenuItem menuItem257;
        private MenuItem menuItem259;
        private MenuItem menuItem262;
        private MenuItem menuItem261;
        private MenuItem menuItem260;
        private MenuItem menuItem250;
        private MenuItem menuItem243;
        private MenuItem menuItem263;
        private MenuItem menuItem264;
        private MenuItem menuItem265;
        private MenuItem menuItem266;
        private MenuItem menuItem267;
        private MenuItem menuItem268;
        private MenuItem menuItem269;
        /// <summary>
        /// As long as a field holds a MenuItem, that object stays reachable for the life of the
        /// form, even after it is removed from its parent's collection. Removing an entry from the
        /// menu therefore does not by itself release it.
        /// </summary>
        private MenuItem menuItem232;
        private MenuItem menuItem270;
        private MenuItem menuItem144;
        private MenuItem menuItem271;
        private MenuItem menuItem272;
        private MenuItem menuItem273;
        private MenuItem menuItem274;
        private MenuItem menuItem275;
        private MenuItem menuItem149;
        private MenuItem menuItem276;
        private MenuItem menuItem147;
        private MenuItem menuItem279;
        private MenuItem menuItem280;
        private MenuItem menuItem281;
        private MenuItem menuItem283;
        private MenuItem menuItem282;
        private MenuItem menuItem284;
        private MenuItem menuItem285;
        private MenuItem menuItem287;
        private MenuItem menuItem286;
        private MenuItem menuItem288;
        private MenuItem menuItem289;
        private MenuItem menuItem290;
        private MenuItem menuItem291;
        private MenuItem menuItem292;
        private MenuItem menuItem105;
        private MenuItem menuItem293;
        private MenuItem menuItem294;
        private MenuItem menuItem295;
        private MenuItem menuItem296;
        private MenuItem menuItem297;
        private MenuItem menuItem298;
        private MenuItem menuItem299;
        private MenuItem menuItem300;
        private MenuItem menuItem301;
        private MenuItem menuItem302;
        private MenuItem menuItem303;
        private MenuItem menuItem304;
        private MenuItem menuItem305;
        private MenuItem menuItem306;
        private MenuItem menuItem307;
        private MenuItem menuItem308;
        private MenuItem menuItem277;
        private MenuItem menuItem278;
        private MenuItem menuItem311;
        private MenuItem menuItem312;
        private MenuItem menuItem337;
        private MenuItem menuItem338;
        private MenuItem menuItem341;
        private MenuItem menuItem342;
        private MenuItem menuItem349;
        private MenuItem menuItem350;
        private MenuItem menuItem353;
        private MenuItem menuItem355;
        private MenuItem menuItem356;
        private MenuItem menuItem357;
        private MenuItem menuItem358;
        private MenuItem menuItem359;
        private MenuItem menuItem360;
        private MenuItem menuItem362;
        private MenuItem menuItem363;
        private MenuItem menuItem361;
        private MenuItem menuItem364;
        private MenuItem menuItem365;
        private MenuItem menuItem366;
        private MenuItem menuItem367;
        private MenuItem menuItem368;
        private MenuItem menuItem369;
        private MenuItem menuItem370;
        private MenuItem menuItem373;
        private MenuItem menuItem374;
        private MenuItem menuItem339;
        private MenuItem menuItem340;
        private MenuItem menuItem344;
        private MenuItem menuItem345;
        private MenuItem menuItem346;
        private MenuItem menuItem375;
        private MenuItem menuItem376;
        private MenuItem menuItem377;
        private MenuItem menuItem378;
        private MenuItem menuItem379;
        private MenuItem menuItem380;
        private MenuItem menuItem381;
        private MenuItem menuItem382;
        private MenuItem menuItem351;
        private MenuItem menuItem352;
        private MenuItem menuItem354;
        private MenuItem menuItem383;
        private MenuItem menuItem384;
        private MenuItem menuItem385;
        private MenuItem menuItem386;
        private MenuItem menuItem387;
        private MenuItem menuItem388;
        private MenuItem menuItem389;
        private MenuItem menuItem390;
        private MenuItem menuItem391;
        private MenuItem menuItem392;
        private MenuItem menuItem393;
        private MenuItem menuItem394;
        private MenuItem menuItem395;
        private MenuItem menuItem396;
        private MenuItem menuItem343;
        private MenuItem menuItem347;
        private MenuItem menuItem348;
        private MenuItem menuItem397;
        private MenuItem menuItem398;
        private MenuItem menuItem399;
        private MenuItem menuItem400;
        private MenuItem menuItem403;
        private MenuItem menuItem401;
        private MenuItem menuItem402;
        private MenuItem menuItem313;
        private MenuItem menuItem314;
        private MenuItem menuItem315;
        private MenuItem menuItem316;
        private MenuItem menuItem317;
        private MenuItem menuItem404;
        private MenuItem menuItem319;
        private MenuItem menuItem320;
        private MenuItem menuItem321;
        private MenuItem menuItem322;
        private MenuItem menuItem324;
        private MenuItem menuItem325;
        private MenuItem menuItem326;
        private MenuItem menuItem327;
        private MenuItem menuItem328;
        private MenuItem menuItem405;
        private MenuItem menuItem406;
        private MenuItem menuItem330;
        private MenuItem menuItem331;
        private MenuItem menuItem333;
        private MenuItem menuItem334;
        private MenuItem menuItem336;
        private MenuItem menuItem407;
        private MenuItem menuItem318;
        private MenuItem menuItem323;
        private MenuItem menuItem329;
        private MenuItem menuItem335;
        private MenuItem menuItem408;
        private MenuItem menuItem409;
        private MenuItem menuItem410;
        private MenuItem menuItem411;
        private MenuItem menuItem230;
        private MenuItem menuItem128;
        private MenuItem menuItem420;
        private MenuItem menuItem421;
        private MenuItem menuItem425;
        private MenuItem menuItem212;
        private MenuItem menuItem416;
        private MenuItem menuItem426;
        private MenuItem menuItem427;
        private MenuItem menuItem429;
        private MenuItem menuItem428;
        private MenuItem menuItem430;
        private MenuItem menuItem431;
        private MenuItem menuItem432;
        private MenuItem menuItem433;
        /// <summary>
        /// Low numbers such as menuItem31 and menuItem42 declared this far down show that the
        /// numbers do not follow the order in which items were declared or placed in the menu.
        /// </summary>
        private MenuItem menuItem31;
        private MenuItem menuItem42;
        private MenuItem menuItem213;
        private MenuItem menuItem242;
        private MenuItem menuItem371;
        private MenuItem menuItem372;
        private MenuItem menuItem417;
        private MenuItem menuItem43;
        private MenuItem menuItem48;
        private MenuItem menuItem125;
        private MenuItem menuItem133;
        private MenuItem menuItem309;
        private MenuItem menuItem310;
        private MenuItem menuItem412;
        private MenuItem menuItem415;
        private MenuItem menuItem434;
        private MenuItem menuItem435;
        private MenuItem menuItem436;
        private MenuItem menuItem437;
        private MenuItem menuItem438;
        private MenuItem menuItem439;
        private MenuItem menuItem442;
        private MenuItem menuItem423;
        private MenuItem menuItem424;
        private MenuItem menuItem444;
        private MenuItem menuItem443;
        private MenuItem menuItem332;
        private MenuItem menuItem445;
        private MenuItem menuItem448;
        private MenuItem menuItem449;
        private MenuItem menuItem450;
        private MenuItem menuItem451;
        private MenuItem menuItem452;
        private MenuItem menuItem453;
        private MenuItem menuItem454;
        private MenuItem menuItem455;
        private MenuItem menuItem456;
        private MenuItem menuItem457;
        private MenuItem menuItem458;
        private MenuItem menuItem461;
        private MenuItem menuItem463;
        private MenuItem menuItem462;
        private MenuItem menuItem464;
        private MenuItem menuItem466;
        private MenuItem menuItem465;
        private MenuItem menuItem467;
        private MenuItem menuItem57;
        private MenuItem menuItem132;
        private MenuItem menuItem468;
        private MenuItem menuItem469;
        private MenuItem menuItem470;
        private MenuItem menuItem471;
        private MenuItem menuItem474;
        private MenuItem menuItem475;
        private MenuItem menuItem476;
        private MenuItem menuItem477;
        private MenuItem menuItem478;
        private MenuItem menuItem479;
        private MenuItem menuItem480;
        private MenuItem menuItem481;
        private MenuItem menuItem482;
        private MenuItem menuItem488;
        private MenuItem menuItem491;
        private MenuItem menuItem492;
        private MenuItem menuItem493;
        private MenuItem menuItem494;
        private MenuItem menuItem495;
        private MenuItem menuItem496;
        private MenuItem menuItem24;
        private MenuItem menuItem497;
        private MenuItem menuItem498;
        private MenuItem menuItem499;
        private MenuItem menuItem500;
        /// <summary>
        /// A named item placed deep among numbered ones. Its position in this list says nothing
        /// about where it appears in the menu bar, which depends only on the collection it was
        /// added to.
        /// </summary>
        private MenuItem menuItemAbrir;
        private MenuItem menuItem459;
        private MenuItem menuItem507;
        private MenuItem menuItem508;
        private MenuItem menuItem66;
        private MenuItem menuItem418;
        private MenuItem menuItem419;
        private MenuItem menuItem447;
        private MenuItem menuItem485;
        private MenuItem menuItem487;
        private MenuItem menuItem490;
        private MenuItem menuItem501;
        private MenuItem menuItem505;
        private MenuItem menuItem512;
        private MenuItem menuItem514;
        private MenuItem menuItem515;
        private MenuItem menuItem516;
        private MenuItem menuItem517;
        private MenuItem menuItem519;
        private MenuItem menuItem520;
        private MenuItem menuItem521;
        private MenuItem menuItem522;
        private MenuItem menuItem523;
        private MenuItem menuItem524;
        private MenuItem menuItem525;
        private MenuItem menuItem526;
        private MenuItem menuItem446;
        private MenuItem menuItem460;
        private MenuItem menuItem472;
        private MenuItem menuItem473;
        private MenuItem menuItem422;
        private MenuItem menuItem483;
        private MenuItem menuItem484;
        private MenuItem menuItem486;
        private MenuItem menuItem489;
        private MenuItem menuItem502;
        private MenuItem menuItem503;
        private MenuItem menuItem504;
        private MenuItem menuItem506;
        private MenuItem menuItem509;
        private MenuItem menuItem510;
        private MenuItem menuItem511;
        private MenuItem menuItem513;
        private MenuItem menuItem518;
        private MenuItem menuItem527;
        private MenuItem menuItem528;
        private MenuItem menuItem529;
        private MenuItem menuItem530;
        private MenuItem menuItem531;
        private MenuItem menuItem532;
        private MenuItem menuItem533;
        private MenuItem menuItem534;
        private MenuItem menuItem535;
        private MenuItem menuItem536;
        private MenuItem menuItem537;
        private MenuItem menuItem538;
        private MenuItem menuItem539;
        private MenuItem menuItem540;
        private MenuItem menuItem541;
        private MenuItem menuItem542;
        private MenuItem menuItem543;
        private MenuItem menuItem413;
        private MenuItem menuItem414;
        private MenuItem menuItem544;
        private MenuItem menuItem545;
        private MenuItem menuItem546;
        private MenuItem menuItem440;
        private MenuItem menuItem441;
        private MenuItem menuItem547;
        private MenuItem menuItem548;
        private MenuItem menuItem549;
        private MenuItem menuItem550;
        private MenuItem menuItem551;
        private MenuItem menuItem552;
        private MenuItem menuItem553;
        private MenuItem menuItem554;
        private MenuItem menuItem555;
        private MenuItem menuItem556;
        private MenuItem menuItem557;
        private MenuItem menuItem558;
        private MenuItem menuItem560;
        private MenuItem menuItem559;
        private MenuItem menuItem561;
        private MenuItem menuItem562;
        private MenuItem menuItem564;
        private MenuItem menuItem563;
        private MenuItem menuItem565;
        private MenuItem menuItem566;
        private MenuItem menuItem567;
        private MenuItem menuItem569;
        private MenuItem menuItem577;
        /// <summary>
        /// Each MenuItem is a Component. Keep it in exactly one parent collection when building or
        /// rearranging the tree, and adjust the collections, not these fields, to move an entry.
        /// </summary>
        private MenuItem menuItem131;
        private MenuItem menuItem585;
        private MenuItem menuItem587;
        private MenuItem menuItem107;
        private MenuItem menuItem588;
        private MenuItem menuItem586;
        private MenuItem menuItem589;
        private MenuItem menuItem590;
        private MenuItem menuItem591;
        private MenuItem menuItem592;
        private MenuItem menuItem593;
        private MenuItem menuItem594;
        private MenuItem menuItem595;
        private MenuItem menuItem596;
        private MenuItem menuItem597;
        private MenuItem menuItem598;
        /// <summary>
        /// Like the other fields, menuItem19 and menuItem21 are null until assigned. Touching their
        /// Text, Enabled or events before that throws NullReferenceException rather than quietly
        /// doing nothing.
        /// </summary>
        private MenuItem menuItem19;
        private MenuItem menuItem21;
        private MenuItem menuItem599;
        private MenuItem menuItem600;
        private MenuItem menuItem601;
        private MenuItem menuItem602;
        private MenuItem menuItem603;
        private MenuItem menuItem604;
        private MenuItem menuItem605;
        private MenuItem menuItem607;
        private MenuItem menuItem608;
        private MenuItem menuItem613;
        private MenuItem menuItem614;
        private MenuItem menuItem615;
        private MenuItem menuItem616;
        private MenuItem menuItem578;
        private MenuItem menuItem580;
        private MenuItem menuItem582;
        private MenuItem menuItem584;
        private MenuItem menuItem617;
        private MenuItem menuItem618;
        private MenuItem menuItem619;
        private MenuItem menuItem621;
        private MenuItem menuItem623;
        private MenuItem menuItem625;
        private MenuItem menuItem129;
        private MenuItem menuItem628;
        private MenuItem menuItem632;
        private MenuItem menuItem633;
        private MenuItem menuItem626;
        private MenuItem menuItem627;
        private MenuItem menuItem629;
        private MenuItem menuItem630;
        private MenuItem menuItem631;
        private MenuItem menuItem570;
        private MenuItem menuItem609;
        private MenuItem menuItem610;
        private MenuItem menuItem638;
        private MenuItem menuItem571;
        private MenuItem menuItem572;
        private MenuItem menuItem573;
        private MenuItem menuItem574;
        private MenuItem menuItem606;
        private MenuItem menuItem568;
        private MenuItem menuItem575;
        private MenuItem menuItem576;
        private MenuItem menuItem611;
        private MenuItem menuItem612;
        private MenuItem menuItem579;
        private MenuItem menuItem581;
        private MenuItem menuItem583;
        private MenuItem menuItem620;
        private MenuItem menuItem622;
        private MenuItem menuItem634;
        private MenuItem menuItem624;
        private MenuItem menuItem635;
        private MenuItem menuItem636;
        private MenuItem menuItem637;
        private MenuItem menuItem639;
        /// <summary>
        /// Last menu field. A new entry needs both a field with an unused name and a place in some
        /// parent's MenuItems collection. Declaring the field alone adds nothing to the window.
        /// </summary>
        private MenuItem menuItem640;
        #endregion Menus 
    }
}
