/*
 * Defines the namespace's shared value types: enums naming distributions, filters, windows, menu
 * entries, file extensions, chart kinds, organs and sources; two structures laid out like Win32
 * structures; and delegate types that let methods on images, phantoms and numbers be passed
 * around. Many enums carry a Description attribute whose text is a Portuguese or English caption
 * or a file extension, while code compares the member itself. Several enums give later members
 * explicit values equal to earlier ones, so two names can mean one number and a switch on the
 * value treats them as one case. Members without an explicit value count up by one from the
 * previous member, starting at 0, so inserting or reordering members shifts every later number
 * that is stored or compared as an integer.
 */
using System;

namespace QualaLor
{
    /// <summary>
    /// Members take the values 0 to 7 in declaration order, each paired with a Portuguese
    /// Description naming the discrete distribution, so a new member needs its own Description to
    /// keep that pairing.
    /// </summary>
    [Flags]
    public enum EnumFDD
    {
        /// <summary>
        /// fddDiscreteUniform is 0, so it is also the value an unassigned EnumFDD field or
        /// default(EnumFDD) holds.
        /// </summary>
        [System.ComponentModel.Description("FDD Uniforme Discreta")]
        fddDiscreteUniform,
        [System.ComponentModel.Description("FDD Bernoulli")]
        fddBernoulli,
        [System.ComponentModel.Description("FDD Binomial")]
        fdpBinomial,
        [System.ComponentModel.Description("FDD Binomial Negativa")]
        fdpNegativeBinomial,
        [System.ComponentModel.Description("FDD Geométrica")]
        fdpGeometric,
        [System.ComponentModel.Description("FDD Hipergeométrica")]
        fdpHypergeometric,
        [System.ComponentModel.Description("FDD de Poisson")]
        fdpPoisson,
        [System.ComponentModel.Description("FDD de Zipf")]
        fdpZipf
    }
    /// <summary>
    /// Seventeen continuous distributions take the values 0 to 16 in declaration order, from
    /// fdpUniforme (0) to fdpBurr (16), each with its Portuguese Description.
    /// </summary>
    [Flags]
    public enum EnumFDP
    {
        /// <summary>
        /// As value 0, fdpUniforme is what an unassigned EnumFDP holds.
        /// </summary>
        [System.ComponentModel.Description("FDP Uniforme")]
        fdpUniforme,
        [System.ComponentModel.Description("FDP Exponencial")]
        fdpExponencial,
        [System.ComponentModel.Description("FDP de Rayleigh")]
        fdpRayleigh,
        [System.ComponentModel.Description("FDP Chi")]
        fdpChi,
        [System.ComponentModel.Description("FDP Chi Quadrado")]
        fdpChiSquared,
        [System.ComponentModel.Description("FDP Normal")]
        fdpNormal,
        [System.ComponentModel.Description("FDP Log-Normal")]
        fdpLogNormal,
        [System.ComponentModel.Description("FDP de Erlang")]
        fdpErlang,
        [System.ComponentModel.Description("FDP Beta")]
        fdpBeta,
        [System.ComponentModel.Description("FDP Gama")]
        fdpGama,
        [System.ComponentModel.Description("FDP de Cauchy")]
        fdpCauchy,
        [System.ComponentModel.Description("FDP de Pareto")]
        fdpPareto,
        [System.ComponentModel.Description("FDP de Weibull")]
        fdpWeibull,
        [System.ComponentModel.Description("FDP de Laplace")]
        fdpLaplace,
        [System.ComponentModel.Description("FDP de Fisher-Snedecor (F)")]
        fdpF,
        [System.ComponentModel.Description("FDP Triangular")]
        fdpTriangular,
        [System.ComponentModel.Description("FDP de Burr")]
        fdpBurr
    }
    /// <summary>
    /// Numbering starts at 1, so the six faces are 1 to 6 and 0, which is the default of an
    /// unassigned field, matches no face. Indefinido (7, after the faces, so the face positions in
    /// the radio-button lists stay 0 to 5) is what a search that finds no face returns.
    /// EnumFacesParalelepipedo is the same type (alias in GlobalUsings.cs).
    /// </summary>
    public enum EnumFacesVoi
    {
        Esquerda = 1,
        Direita,
        Traseira,
        Frente,
        Acima,
        Abaixo,
        Indefinido
    }

    /// <summary>
    /// The first twelve members come in four groups of three, each in the same Ideal, Butterworth,
    /// Gaussian order. For example, PassaBandaGaussiano is 2*3+2 = 8. Laplaciano and Homomorfico
    /// follow as 12 and 13.
    /// </summary>
    public enum EnumFiltrosDominioFrequencias
    {
        [System.ComponentModel.Description("Passa Baixa Ideal")]
        PassaBaixaIdeal,
        [System.ComponentModel.Description("Passa Baixa Butterworth")]
        PassaBaixaButterworth,
        [System.ComponentModel.Description("Passa Baixa Gaussiano")]
        PassaBaixaGaussiano,
        [System.ComponentModel.Description("Passa Alta Ideal")]
        PassaAltaIdeal,
        [System.ComponentModel.Description("Passa Alta Butterworth")]
        PassaAltaButterworth,
        [System.ComponentModel.Description("Passa Alta Gaussiano")]
        PassaAltaGaussiano,
        [System.ComponentModel.Description("Passa Banda Ideal")]
        PassaBandaIdeal,
        [System.ComponentModel.Description("Passa Banda Butterworth")]
        PassaBandaButterworth,
        [System.ComponentModel.Description("Passa Banda Gaussiano")]
        PassaBandaGaussiano,
        [System.ComponentModel.Description("Rejeita Banda Ideal")]
        RejeitaBandaIdeal,
        [System.ComponentModel.Description("Rejeita Banda Butterworth")]
        RejeitaBandaButterworth,
        [System.ComponentModel.Description("Rejeita Banda Gaussiano")]
        RejeitaBandaGaussiano,
        [System.ComponentModel.Description("Laplaciano")]
        Laplaciano,
        [System.ComponentModel.Description("Homomórfico")]
        Homomorfico
    }
    /// <summary>
    /// ParaAP is set to 1, so the members run from 1 to 14 and an unassigned field, holding 0,
    /// matches none of them. The parallel group (1 to 5) and the divergent group (6 to 10) list AP,
    /// PA, RLAT, LLAT and ROT in the same order, so each divergent member is its parallel twin plus
    /// 5. For example, DivLLAT is 9 and ParaLLAT is 4.
    /// </summary>
    [Flags]
    public enum EnumFontesMCEsTALDAVIO
    {
        [System.ComponentModel.Description("Paralela anterior-posterior")]
        ParaAP = 1,
        [System.ComponentModel.Description("Paralela posterior-anterior")]
        ParaPA,
        [System.ComponentModel.Description("Paralela lateral direita")]
        ParaRLAT,
        [System.ComponentModel.Description("Paralela lateral esquerda")]
        ParaLLAT,
        [System.ComponentModel.Description("Paralela rotacional")]
        ParaROT,
        [System.ComponentModel.Description("Divergente anterior-posterior")]
        DivAP,
        [System.ComponentModel.Description("Divergente posterior-anterior")]
        DivPA,
        [System.ComponentModel.Description("Divergente lateral direita")]
        DivRLAT,
        [System.ComponentModel.Description("Divergente lateral esquerda")]
        DivLLAT,
        [System.ComponentModel.Description("Divergente rotacional")]
        DivROT,
        /// <summary>
        /// Iso4PI, IsoSup2PI and IsoInf2PI are 11, 12 and 13 and carry the same Description text,
        /// so only the member name or value tells them apart.
        /// </summary>
        [System.ComponentModel.Description("Isotrópica no espaço completo")]
        Iso4PI,
        [System.ComponentModel.Description("Isotrópica no espaço completo")]
        IsoSup2PI,
        [System.ComponentModel.Description("Isotrópica no espaço completo")]
        IsoInf2PI,
        [System.ComponentModel.Description("Exposições Internas")]
        IntExpo
    }
    /// <summary>
    /// The values 0 to 3 follow the order points, lines, planes, volumes, so each member's value
    /// equals the dimension of that kind of element.
    /// </summary>
    public enum EnumGeometria
    {
        [System.ComponentModel.Description("Pontos")]
        Pontos,
        [System.ComponentModel.Description("Restas")]
        Retas,
        [System.ComponentModel.Description("Planos")]
        Planos,
        [System.ComponentModel.Description("Volumes")]
        Volumes
    }
    
    /// <summary>
    /// Dose_INAK to RMC_INAK are 0 to 4. D_INAK is 5, a value of its own, and every later name is
    /// an alias of 0, 3, 4 or 5. The two effective-dose members at 1 and 2 have no aliases.
    /// </summary>
    public enum EnumGraficosDosimetria
    {
        Dose_INAK,
        DoseEfetivaFeminica_INAK,
        DoseEfetivaMasculina_INAK,
        RIC_INAK,
        RMC_INAK,
        // BABY's planar-source windows (Δr and rmax). D is the organ's D/INAK (Dose_INAK),
        // D_INAK the effective dose E/INAK (a value of its own), K and X the incidence and mortality risk per INAK
        // (RIC_INAK, RMC_INAK); the rmax window names the same four IDC2p, CACp, CIC and CMC.
        D = Dose_INAK,
        /// <summary>
        /// D_INAK is computed from RMC_INAK so it stays one past it. A new implicit member inserted
        /// right after RMC_INAK would take the same number and become an alias of D_INAK.
        /// </summary>
        D_INAK = RMC_INAK + 1,
        K = RIC_INAK,
        X = RMC_INAK,
        IDC2p = D,
        CACp = D_INAK,
        CIC = K,
        CMC = X,
        // MonteCarlo's windows name the same four quantities per window (quantity radio Tag 0-3:
        // organ D/INAK, effective E/INAK, incidence and mortality risk per INAK).
        eSvPorKermaNoArB93 = D,
        DoseH = D,
        DOSE = D,
        EDNA = D,
        DE_AREA = D,
        Rz_H_Total = D,
        D_E = D,
        eHp10casosPor1E7PorKermaNoArB76 = D_INAK,
        EF = D_INAK,
        DOSE_RADIACAO = D_INAK,
        EEGNA = D_INAK,
        DE_VOLUME = D_INAK,
        Rz_H_Sec = D_INAK,
        skinD_N = D_INAK,
        eCasosPor1E5PorKermaNoArB76 = K,
        RIC = K,
        DOSE_RADIACAO_RANEL = K,
        CyC = K,
        DE_PESSOAL_RICPENUMBRA = K,
        onIcru57_RIC = K,
        eCasosPor1E5PorDoseMamariaMedia = X,
        RMC = X,
        RANEL = X,
        CyCRad = X,
        DE_PESSOAL_RMCPENUMBRA = X,
        onIcru57_RMC = X
    }
    /// <summary>
    /// The values are explicit and have gaps, so casting any other integer, for example 11, yields
    /// a value Enum.IsDefined rejects. The synthetic models take 1 to 5, below the lowest bone id
    /// 10, so the two groups never collide. 0 matches no member.
    /// </summary>
    public enum EnumIdOssoTrabecular
    {
        Esterno = 10,
        Espinha = 12,
        Femur = 15,
        Pelve = 20,
        Cranio = 55,
        // Synthetic-phantom models of MonteCarlo's GeraFantomasFDPNTouFV (sample, substitute,
        // normal marrow, remodelled, heel angle).
        SintetAmostra = 1,
        SintetSubstituto = 2,
        SintetNMarrow = 3,
        SintetSRemodelado = 4,
        SintetAngCalcanhar = 5,

    }
    /// <summary>
    /// Each Description is the extension without its dot, and the values run 0 to 13 in declaration
    /// order. Going from a member to its extension gives one answer. Going from an extension back
    /// to a member finds several candidates for png (2, 7, 8, 12, 13), bmp, tif and tiff, while
    /// jpg, jpeg and dcm each have one.
    /// </summary>
    public enum EnumImageFormat
    {
        [System.ComponentModel.Description("jpg")]
        jpg,
        [System.ComponentModel.Description("jpeg")]
        jpeg,
        [System.ComponentModel.Description("png")]
        png,
        [System.ComponentModel.Description("bmp")]
        bmp,
        [System.ComponentModel.Description("tif")]
        tif,
        [System.ComponentModel.Description("tiff")]
        tiff,
        [System.ComponentModel.Description("dcm")]
        dcm,
        // Upper-case spellings used by BABY; separate values (EnumDescripionDictionary needs one
        // value per member) with the same extension.
        [System.ComponentModel.Description("png")]
        PNG,
        [System.ComponentModel.Description("png")]
        Png,
        // MonteCarlo's spellings, one value each as above.
        [System.ComponentModel.Description("bmp")]
        Bmp,
        [System.ComponentModel.Description("tif")]
        TIF,
        [System.ComponentModel.Description("tiff")]
        Tiff,
        [System.ComponentModel.Description("png")]
        ePNG,
        [System.ComponentModel.Description("png")]
        eImageFormatPng
    }
    /// <summary>
    /// Six members, 0 to 5, whose Description is the file extension without its dot. RGB is the
    /// only upper-case one.
    /// </summary>
    public enum EnumImageFormatRENVOTRA
    {
        [System.ComponentModel.Description("sgi")]
        sgi,
        [System.ComponentModel.Description("bin")]
        bin,
        [System.ComponentModel.Description("RGB")]
        RGB,
        [System.ComponentModel.Description("dat")]
        dat,
        [System.ComponentModel.Description("raw")]
        raw,
        [System.ComponentModel.Description("voi")]
        voi
    }
    /// <summary>
    /// The two mesh file extensions, obj (0) and max (1), again carried in the Description without
    /// a dot.
    /// </summary>
    public enum EnumImageMESHFormat
    {
        [System.ComponentModel.Description("obj")]
        obj,
        [System.ComponentModel.Description("max")]
        max
    }
    /// <summary>
    /// The value 0 or 1 chooses between two DICOM reading implementations, and fdToCBmp_EnumStr
    /// below takes it alongside a string.
    /// </summary>
    public enum EnumImplementacaoDICOM
    {
        DICOM_Kugle2012,
        DICOM_AmarnathEtAl2013
    }
    /// <summary>
    /// The English captions use the same member names in the same order as EnumItemMenuTAG_Pt. A
    /// value 0 to 5 therefore names the same action in both, for example FecharJanela is 4 in each.
    /// </summary>
    public enum EnumItemMenuTAG_En
    {
        [System.ComponentModel.Description("Save Image As...")]
        SalvarImagemGrafico,
        [System.ComponentModel.Description("Save Image 2 As...")]
        SalvarImagemGrafico2,
        [System.ComponentModel.Description("Save Window's Image As...")]
        SalvarComoJanela,
        [System.ComponentModel.Description("Save Image of Window's Content As...")]
        SalvarComoConteudoJanela,
        [System.ComponentModel.Description("Close the Window")]
        FecharJanela,
        [System.ComponentModel.Description("Close Application")]
        FecharPrograma
    }
    /// <summary>
    /// The three general menu actions take the values 0 to 2, with Portuguese captions in the
    /// Description.
    /// </summary>
    public enum EnumItemMenuTAG_Gerais
    {
        [System.ComponentModel.Description("Colar Dados...")]
        ColarDados,
        [System.ComponentModel.Description("Salvar Arquivo PDF Como...")]
        SalvarComoPDF,
        [System.ComponentModel.Description("Salvar Arquivo PDF Como e Imprimir...")]
        SalvarComoImprimirPDF
    }
    /// <summary>
    /// The Portuguese counterpart of EnumItemMenuTAG_En. Adding a member to one without adding it
    /// at the same position in the other breaks the value-for-value pairing.
    /// </summary>
    public enum EnumItemMenuTAG_Pt
    {
        [System.ComponentModel.Description("Salvar Imagem Como...")]
        SalvarImagemGrafico,
        [System.ComponentModel.Description("Salvar Imagem 2 Como...")]
        SalvarImagemGrafico2,
        [System.ComponentModel.Description("Salvar Imagem da Janela Como...")]
        SalvarComoJanela,
        [System.ComponentModel.Description("Salvar Imagem do Conteúdo da Janela Como...")]
        SalvarComoConteudoJanela,
        [System.ComponentModel.Description("Fechar a Janela")]
        FecharJanela,
        [System.ComponentModel.Description("Fechar o Programa")]
        FecharPrograma
    }
    /// <summary>
    /// The identifiers keep their accents, which C# allows in names. The values 0 to 4 follow the
    /// listed order, not the order of the Description captions.
    /// </summary>
    public enum EnumMedidasTendencia
    {
        [System.ComponentModel.Description("Máximo")]
        Máximo,
        [System.ComponentModel.Description("Média")]
        Média,
        [System.ComponentModel.Description("Mediana")]
        Mediana,
        [System.ComponentModel.Description("Mínimo")]
        Mínimo,
        [System.ComponentModel.Description("Moda")]
        Moda
    }

    /// <summary>
    /// The six neighbourhood filters take the values 0 to 5, with MediaAritmetica as the default 0.
    /// </summary>
    public enum EnumMedidasTendenciaCentral
    {
        [System.ComponentModel.Description("Filtro de Médias Aritméticas")]
        MediaAritmetica,
        [System.ComponentModel.Description("Filtro de Médias Geométicas")]
        MediaGeometrica,
        [System.ComponentModel.Description("Filtro de Médias Harmônicas")]
        MediaHarmonica,
        [System.ComponentModel.Description("Filtro de Médias Contra-Harmônicas")]
        MediaContraHarmonica,
        [System.ComponentModel.Description("Filtro de Medianas")]
        Mediana,
        [System.ComponentModel.Description("Filtro de Modas")]
        Moda
    }
    public enum EnumMessageBoxTrue
    {
        FecharJanelaAtualAbrirOutra,
        NaoFecharJanelaAtualAbrirOutra
    }
    /// <summary>
    /// The 38 windows at the head take 0 to 37, from AdicoesSGIXYZ to VisualizarCSGI_IconStrOpen.
    /// Every later name is an alias of one of them.
    /// </summary>
    public enum EnumMinhasJanelasWF
    {
        AdicoesSGIXYZ,
        ConvertBinarioToTxt,
        CortarArea,
        CortarVolumeSGI,
        CortarVolumeRGB,
        CortarVolumeBIN,
        EqualizacaoFuncao,
        EstatisticaBinaria,
        EstudosCamadaVoxels,
        FiltrosDeEncaixe,
        FiltrosEspectrais,
        FiltrosHomomorficos,
        FiltrosMedias,
        FiltrosRuidosPeriodicos,
        Histogramas,
        Histogramas_FD,
        ImagemPseudocolorida_ModuloSeno,
        MainForm_ImageArithmetic,
        MainForm_ImageEdgeDetection,
        MainForm_ImageToIcon,
        NGraficosFDA,
        OperacoesLogicas,
        PerfilTonsCinza,
        PerfilTonsCinzaRGB,
        PerfilMediaTonsCinzaRGB,
        ROI,
        TransformacoesCT,
        TransformacoesRGB,
        TrocarRegioes,
        TrocarDimensoesManuais,
        VisualizarBMP_IconStrEnum,
        VisualizarGRAFICO,
        VisualizarSGI_IconStrOpenEnum,
        VisualizarRGB_IconStrOpen,
        VisualizarBIN_IconStrOpen,
        VisualizarDICOM,
        CortarVolumeCSGI,
        VisualizarCSGI_IconStrOpen,
        // Names DIP's menu handlers pass, joined to the window each menu item opens (same values).
        JanGUI_Img = TransformacoesCT,
        JanGUI_Hist = EqualizacaoFuncao,
        JanGUI_ImgEqui = NGraficosFDA,
        JanGUI_MatFE3 = EstatisticaBinaria,
        JanGUI_OperacaoLogicaAND_OR = OperacoesLogicas,
        JanGUI_Polygonize = VisualizarGRAFICO,
        JanGUI_Posicionador_6dof = PerfilTonsCinza,
        JanGUI_Projecao2D = PerfilTonsCinzaRGB,
        JanGUI_VisualBMP = VisualizarDICOM,
        JanGUI_VisualSGI = VisualizarBMP_IconStrEnum,
        JanGUI_VisualGIF = VisualizarSGI_IconStrOpenEnum,
        JanGUI_VisualBuild3D = Histogramas,
        JanGUI_VisualBuild3DTriangle = Histogramas,
        JanGUI_VisualVTKFantoma2BaseVTK = VisualizarRGB_IconStrOpen,
        JanGUI_VisualVTKFantoma3BaseVTK = VisualizarBIN_IconStrOpen,
        Menu_CompararImagemRGB = CortarVolumeRGB,
        Menu_Plot3DFormaTridimensional = ImagemPseudocolorida_ModuloSeno,
        Menu_SegmentacaoCores = ROI,
        Menu_SubTransformar = MainForm_ImageArithmetic,
        Menu_TestesUsuario = MainForm_ImageEdgeDetection,
        Menu_VisaoCorPixel = TransformacoesRGB,
        CampoEletricoSobPolarizacaoPlanaTMGeradaApartirDeSegmentado = MainForm_ImageToIcon,
        MetaFantomaAntropometrico3D = ConvertBinarioToTxt,
        EnumCriandoBandeirasDobVIII = TrocarRegioes,
        OPERACOES_ARITMETICAS = MainForm_ImageArithmetic,
        FILTROS_LINEARES_MEDIAS = FiltrosMedias,
        Fclf_JanFMistoRad12F_Eh7Eh0 = FiltrosEspectrais,
        Fclf_JanFMistoRad12F_Eh7Eh0_3x3x3 = FiltrosHomomorficos,
        Fclf_JanFMistoRad12F_Eh1Eh0_RedutorRuidos = FiltrosRuidosPeriodicos
    }
    /// <summary>
    /// The six mesh views take 0 to 5, and the six aliases below land on those same numbers.
    /// </summary>
    public enum EnumMinhasJanelasWPF
    {
        VisualizarMESH_MESH,
        VisualizarMESH_SGI,
        VisualizarMESH_BIN,
        VisualizarMESH_SGI_ColecaoIDS,
        VisualizarMESH_SGI_IntervaloIDS,
        VisualizarMESH_SGI_IntervaloIDSExcetoLista,
        // Names DIP's Visualizações menu passes, joined to the mesh view each item opens (same values).
        JanGUI_VisualCFantomaBASE_0 = VisualizarMESH_SGI,
        JanGUI_VisualCFantomaBASE_1 = VisualizarMESH_SGI_ColecaoIDS,
        JanGUI_VisualCFantomaBASE_2 = VisualizarMESH_SGI_IntervaloIDS,
        JanGUI_VisualCFantomaBASE_3 = VisualizarMESH_SGI_IntervaloIDSExcetoLista,
        JanGUI_VisualCFlongas = VisualizarMESH_BIN,
        JanGUI_VisualVTKFantomaOrgaos = VisualizarMESH_MESH
    }
    /// <summary>
    /// Colunas 0, Linhas 1, Fatias 2: the three phantom dimensions in this fixed order.
    /// </summary>
    public enum EnumNomesDimensoesFantoma
    {
        Colunas,
        Linhas,
        Fatias
    }
    /// <summary>
    /// NOT is 0 and the default. It is the only one of the three that acts on a single operand.
    /// </summary>
    public enum EnumOperacoesLogicas
    {
        NOT,
        AND,
        OR
    }
    /// <summary>
    /// The eight operations take the values 0 to 7 in declaration order, each paired with a
    /// Portuguese Description.
    /// </summary>
    [Flags]
    public enum EnumOperacoesMatematicas
    {
        [System.ComponentModel.Description("Soma com Interpolação")]
        SomaInterpolacao,
        [System.ComponentModel.Description("Soma com Saturação")]
        SomaSaturacao,
        [System.ComponentModel.Description("Subtração com Interpolação")]
        SubtracaoInterpolacao,
        [System.ComponentModel.Description("Subtração com Saturação")]
        SubtracaoSaturacao,
        [System.ComponentModel.Description("Módulo da Subtração")]
        SubtracaoModulo,
        [System.ComponentModel.Description("Multiplicação com Interpolação")]
        MultiplicacaoInterpolacao,
        [System.ComponentModel.Description("Multiplicação com Interpolação do LN")]
        MultiplicacaoInterpolacaoLN,
        [System.ComponentModel.Description("Divisão com Saturação")]
        DivisaoSaturacao
    }
    /// <summary>
    /// The 27 organs and tissues take the values 0 to 26, from ParededaBexiga (0) to
    /// ParededaVesículaBiliar (26), with the Portuguese name in the Description. For example,
    /// Tireoide is 11 and MOV 12.
    /// </summary>
    [Flags]
    public enum EnumOrgaosICRP103
    {
        [System.ComponentModel.Description("Parede da Bexiga")]
        ParededaBexiga,
        [System.ComponentModel.Description("Cérebro")]
        Cerebro,
        [System.ComponentModel.Description("Parede do Cólon")]
        ParededoColon,
        [System.ComponentModel.Description("Seios, Granular")]
        SeiosGranular,
        [System.ComponentModel.Description("Fígado")]
        Figado,
        [System.ComponentModel.Description("Pulmões")]
        Pulmoes,
        [System.ComponentModel.Description("Esôfago")]
        Esofago,
        [System.ComponentModel.Description("Testículos")]
        Testiculos,
        [System.ComponentModel.Description("Pele")]
        Pele,
        [System.ComponentModel.Description("Parede do Estômago")]
        ParededoEstomago,
        [System.ComponentModel.Description("Glândulas Salivares")]
        GlandulasSalivares,
        [System.ComponentModel.Description("Tireoide")]
        Tireoide,
        [System.ComponentModel.Description("Medula Óssea Vermelha")]
        MOV,
        [System.ComponentModel.Description("Células da Superfície Óssea")]
        CSO,
        [System.ComponentModel.Description("Glândulas Adrenais")]
        GlandulasAdrenais,
        [System.ComponentModel.Description("Mucosa Oral")]
        MucosaOral,
        [System.ComponentModel.Description("Rins")]
        Rins,
        [System.ComponentModel.Description("Músculos")]
        Musculos,
        [System.ComponentModel.Description("Pâncreas")]
        Pancreas,
        [System.ComponentModel.Description("Parede do Intestino Delgado")]
        ParededoIntestinoDelgado,
        [System.ComponentModel.Description("Baço")]
        Baco,
        [System.ComponentModel.Description("Timo")]
        Timo,
        [System.ComponentModel.Description("Vias Aéreas Extratorácicas")]
        ViasAereasExtratoracicas,
        [System.ComponentModel.Description("Próstata")]
        Prostata,
        [System.ComponentModel.Description("Parede do Coração")]
        ParededoCoracao,
        [System.ComponentModel.Description("Nodos Linfáticos")]
        NodosLinfaticos,
        [System.ComponentModel.Description("Parede da Vesícula Biliar")]
        ParededaVesículaBiliar
    }

    /// <summary>
    /// The first three members count from the start and the last three from the end. The value is
    /// not an array index for the latter, since Ultima is 5 whatever the array's length.
    /// </summary>
    public enum EnumPosicao0Array
    {
        Primeira,
        Segunda,
        Terceira,
        Antipenultima,
        Penultima,
        Ultima
    }
    /// <summary>
    /// The six projection kinds take 0 to 5 and are what fdToCBmp_EnumFclfVD and
    /// fdToCBmp_EnumFclfVDSgi below receive as their first argument.
    /// </summary>
    public enum EnumProjecaoDeImagem
    {
        FrontalFundo0,
        FrontalFundo255,
        LateralFundo0,
        LateralFundo255,
        Oblíqua,
        Média
    }
    /// <summary>
    /// R 0, G 1, B 2, A 3. This is not the byte order of 32-bit bitmap pixels in memory, which on
    /// little-endian machines is B, G, R, A, so the value should not be used as a byte offset
    /// there.
    /// </summary>
    public enum EnumRGBA
    {
        R,
        G,
        B,
        A
    }
    /// <summary>
    /// The six members are all 3! = 6 orderings of the letters C, L and F, each appearing once.
    /// </summary>
    public enum EnumRotacao3D
    {
        CLF,
        CFL,
        LCF,
        FCL,
        LFC,
        FLC
    }
    /// <summary>
    /// Each axis gets a clockwise member at an even value followed by its anticlockwise member, so
    /// the pairs are 0 and 1, 2 and 3, 4 and 5.
    /// </summary>
    public enum EnumRotacoesOrtogonais
    {
        ZHorario90,
        ZAnti90,
        YHorario90,
        YAnti90,
        XHorario90,
        XAnti90
    }

    /// <summary>
    /// Five colour-segmentation choices, 0 to 4. The trailing comma after the last member is
    /// allowed and adds no member.
    /// </summary>
    public enum EnumSegmentacaoImagensColoridas
    {
        EsferaDistanciaEuclidianaGonzalez,
        EsferaDistanciaEuclidianaAforgeNET,
        CaixaDesviosPadroesGonzalez,
        CaixaDesviosPadroesAforgeNET,
        EsferaDistanciaEuclidianaGonzalezNROIs,
    }

    /// <summary>
    /// An identifier cannot begin with a digit, so the first member is written _3dsMax and its
    /// readable name lives in the Description.
    /// </summary>
    public enum EnumSoftwareMalha
    {
        [System.ComponentModel.Description("3ds Max")]
        _3dsMax,
        [System.ComponentModel.Description("Blender")]
        Blender,
        [System.ComponentModel.Description("RapidForm")]
        RapidForm
    }

    /// <summary>
    /// The first twenty themes take 0 to 19 and the eighteen added ones 20 to 37. There is no
    /// Description, so the member name itself is the text a name-based lookup would match.
    /// </summary>
    public enum EnumTemasMicrosoft
    {
        DuskBlue,
        DuskGreen,
        MediaPlayer,
        Office2003Blue,
        Office2003Classic,
        Office2003Olive,
        Office2003Royale,
        Office2003Silver,
        Office2003Black,
        Office2007Blue,
        Office2007Silver,
        Vista,
        Dark,
        Arcadia,
        Visual2010,
        BlueAndWhite,
        PurpleThermometer,
        Splash,
        theme10,
        ALTO_CONTRASTE,
        // Theme names MonteCarlo's windows ask for; ObtemTemaMicrosoft looks each up by name.
        Valencia,
        Gris,
        Flow,
        Aspect,
        VS2010,
        Office,
        CORP,
        BLUE,
        Estilo4,
        Estilo7,
        Glacier,
        SemiBold,
        Hue1,
        Hue4,
        SUN_GRADIENT,
        NORTHERN_LIGHTS,
        eTemaBaseECorLight,
        eTemaRosaEMarrom
    }
    /// <summary>
    /// Each Description is the extension without its dot. txt is shared by txt, Texto_UTF_8, eANSI,
    /// eStreamReader and utf8 (0, 16, 18, 19, 20), and egsinp by egsinp and cPorcoEGSINP. The
    /// extension therefore does not carry the text encoding: only the member tells which reading
    /// applies.
    /// </summary>
    public enum EnumTextFormat
    {
        [System.ComponentModel.Description("txt")]
        txt,
        [System.ComponentModel.Description("doc")]
        doc,
        [System.ComponentModel.Description("docx")]
        docx,
        [System.ComponentModel.Description("rtf")]
        rtf,
        [System.ComponentModel.Description("dat")]
        dat,
        [System.ComponentModel.Description("data")]
        data,
        [System.ComponentModel.Description("sid")]
        sid,
        [System.ComponentModel.Description("dicom")]
        dicom,
        [System.ComponentModel.Description("egsinp")]
        egsinp,
        [System.ComponentModel.Description("spectrum")]
        spectrum,
        [System.ComponentModel.Description("csv")]
        csv,
        [System.ComponentModel.Description("bat")]
        bat,
        [System.ComponentModel.Description("stl")]
        stl,
        [System.ComponentModel.Description("obj")]
        obj,
        [System.ComponentModel.Description("pdf")]
        pdf,
        [System.ComponentModel.Description("bin")]
        bin,
        // A UTF-8 text file (BABY's Info...txt).
        [System.ComponentModel.Description("txt")]
        Texto_UTF_8,
        // MonteCarlo's names: the EGSnrc input file, and text files it opens (ANSI, stream-read,
        // UTF-8).
        [System.ComponentModel.Description("egsinp")]
        cPorcoEGSINP,
        [System.ComponentModel.Description("txt")]
        eANSI,
        [System.ComponentModel.Description("txt")]
        eStreamReader,
        [System.ComponentModel.Description("txt")]
        utf8
    }
    /// <summary>
    /// Seven file kinds, 0 to 6. EnumTipoCFantomaBASE uses some of the same names in a different
    /// order: BIN is 1 here and 0 there, SGI 5 here and 1 there. Convert between the two by name,
    /// not by casting the number.
    /// </summary>
    public enum EnumTipoArquivo
    {
        BMP,
        BIN,
        RAW,
        RGB,
        SID,
        SGI,
        VOI
    }
    /// <summary>
    /// Four phantom base kinds, 0 to 3. The trailing comma adds no member.
    /// </summary>
    public enum EnumTipoCFantomaBASE
    {
        BIN,
        SGI,
        SID,
        RGB,
    }
    public enum EnumTipoColecaoControles
    {
        ButtonWF,
        RadioButtonWF
    }
    /// <summary>
    /// Its members share names with EnumMedidasTendencia, EnumFDP, EnumFacesVoi and
    /// EnumNomesDimensoesFantoma.
    /// </summary>
    public enum EnumTipoColecaoRadioButton
    {
        MedidasTendencia,
        FDP,
        FacesVoi,
        NomesDimensoesFantoma
    }
    /// <summary>
    /// The 23 base chart kinds take 0 to 22, from Linear to linhasESimbolos. Everything after them
    /// is an alias: most fall on Linear (0), several on Pontos (10), Line on LineChart (16).
    /// Enum.ToString of 0 can return any of the many names sharing it.
    /// </summary>
    public enum EnumTipoGrafico
    {
        Linear,
        MonologX,
        MonologY,
        MonologBezierX,
        Dilog,
        MultiLinear,
        SegmentosRetas,
        SegmentosRetasCoresDiferentes,
        PotencialBezier,
        Histograma,
        Pontos,
        PapelLinear,
        PapelMonologX,
        PapelMonologY,
        PapelDilog,
        // Chart kinds of the C1 charts in BABY's windows.
        BarChart,
        LineChart,
        ScatterLines,
        ScatterSpline,
        SemMarkers,
        Spline,
        Cilindros,
        linhasESimbolos,
        Line = LineChart,
        // The MS Chart kits of BABY's WinForms forms: E/INAK against kV on a logarithmic Y axis,
        // and the π estimates against n on a logarithmic X axis.
        CURVAS = MonologY,
        Grafico = MonologX,
        // MonteCarlo's names: the axis scales they draw with (the C1 chart stand-in draws XY
        // plots; only the linear/log choice of each axis tells them apart).
        LINEAR_LINEAR = Linear,
        LOGHORIZONTAL_LOGVERTICAL = Dilog,
        LogLin = MonologX,
        /// <summary>
        /// All these names are 0, the same as Linear, so an unassigned EnumTipoGrafico field
        /// compares equal to each of them.
        /// </summary>
        eOriginal = Linear,
        eSemSuavizacao = Linear,
        eSplinePolinomio11Grau = Linear,
        SemGrafico = Linear,
        LinhaVerde72P = Linear,
        LINE_MARCADORES = Linear,
        COLUMN = Linear,
        nenhum = Linear,
        linha = Linear,
        linha_Symbol = Linear,
        barrasVazadas = Linear,
        CC = Linear,
        CCM = Linear,
        CMV = Linear,
        ponto = Pontos,
        PontosEspalhados = Pontos,
        XY_SCATTER_PLOT = Pontos,
        eXY = Linear,
        Linhas_LMD = Linear,
        G_2 = Linear,
        DeChapaNoPlano_4 = Linear
    }
    /// <summary>
    /// Each plane leaves out one axis: axial XY leaves out Z, coronal XZ leaves out Y, sagittal YZ
    /// leaves out X.
    /// </summary>
    public enum EnumTipoProjecao
    {
        AxialXY,
        CoronalXZ,
        SagitalYZ
    }
    /// <summary>
    /// The six modes take 0 to 5. The alias below gives XYZSemDeformacao a second name without a
    /// new value.
    /// </summary>
    public enum EnumTipoReamostragem
    {
        XYSemDeformacaoX,
        XYSemDeformacaoY,
        XYManual,
        Axial,
        XYZSemDeformacao,
        XYZManual,
        // Older name of XYZSemDeformacao (same value).
        XYZSemDeformacaoX = XYZSemDeformacao
    }
    /// <summary>
    /// In a 3×3×3 block around a voxel, the 26 neighbours split into 6 sharing a face, 12 sharing
    /// an edge and 8 sharing a vertex. 6 + 12 + 8 + 1 centre = 27.
    /// </summary>
    public enum EnumTipoVizinhaca3x3x3
    {
        Interna,
        Face,
        Aresta,
        Vertice
    }
    /// <summary>
    /// TrueColor to dicom take 0 to 3 and N_VisualBMP takes 4, so adding a mode before N_VisualBMP
    /// raises that count by one.
    /// </summary>
    public enum EnumVisualBMP
    {
        TrueColor,
        Monochromatic,
        SystemColorTable,
        dicom,
        // Number of the modes above: DIP's Visualizações tags below it are image views in that mode.
        N_VisualBMP,
        // Names DIP passes for the modes above (same values).
        Monocromatico = Monochromatic,
        Segmentado = SystemColorTable,
        XYZ_FIXO = TrueColor,
        XYZ_MOVEL = dicom,
        XYZ_GIF_MOVEL = Monochromatic,
        XYZ_GIF_FIXO = SystemColorTable
    }

    /// <summary>
    /// The fields follow the Win32 SECURITY_ATTRIBUTES layout in order. A struct's default
    /// sequential layout keeps that order when it is marshalled.
    /// </summary>
    public struct SECURITY_ATTRIBUTES
    {
        /// <summary>
        /// Must hold the marshalled size of this struct: 12 bytes in a 32-bit process, 24 in a
        /// 64-bit one (4, then 4 padding, 8 for the pointer, 4 for the bool, 4 padding).
        /// </summary>
        public int length;
        public IntPtr lpSecurityDescriptor;
        /// <summary>
        /// A bool field marshals by default as a 4-byte Win32 BOOL, which keeps this layout
        /// matching the native one.
        /// </summary>
        public bool bInheritHandle;

    };

    /// <summary>
    /// The fields follow the Win32 STARTUPINFO layout in order. Without a CharSet, the string
    /// fields marshal as ANSI character pointers, which fits the ANSI form of the structure.
    /// </summary>
    public struct STARTUPINFO
    {
        /// <summary>
        /// Must be set to the marshalled size before use: 68 bytes in a 32-bit process, 104 in a
        /// 64-bit one, where padding after cb and after cbReserved2 aligns the pointers to 8.
        /// </summary>
        public uint cb;
        /// <summary>
        /// A null string marshals as a null pointer, which is what lpReserved requires.
        /// </summary>
        public string lpReserved;
        public string lpDesktop;
        public string lpTitle;
        public uint dwX;
        public uint dwY;
        public uint dwXSize;
        public uint dwYSize;
        public uint dwXCountChars;
        public uint dwYCountChars;
        public uint dwFillAttribute;
        /// <summary>
        /// Bits here decide which later fields are read. wShowWindow counts only with the
        /// show-window flag, and the three standard handles only with the use-std-handles flag.
        /// </summary>
        public uint dwFlags;
        public short wShowWindow;
        /// <summary>
        /// cbReserved2 must stay 0 and lpReserved2 null.
        /// </summary>
        public short cbReserved2;
        public IntPtr lpReserved2;
        public IntPtr hStdInput;
        public IntPtr hStdOutput;
        public IntPtr hStdError;
    };

    /// <summary>
    /// NotDicom is 0, so an unassigned field or a default value reads as not a DICOM file until a
    /// check sets another member.
    /// </summary>
    public enum TypeOfDicomFile
    {
        /// <summary>
        /// Not a valid dicom file.
        /// </summary>
        NotDicom,
        /// <summary>
        /// Dicom3 file.
        /// </summary>
        Dicom3File,
        /// <summary>
        /// Old type dicom file.
        /// </summary>
        DicomOldTypeFile,
        /// <summary>
        /// Unknown transfer syntax.
        /// </summary>
        DicomUnknownTransferSyntax
    }

    /// <summary>
    /// Having no access modifier, this enum is internal to the assembly. Undefined is 0, the value
    /// before a transfer syntax is known. Explicit VR means each data element carries its
    /// two-letter value-representation code, and implicit VR means the representation comes from
    /// the tag via a dictionary.
    /// </summary>
    enum VREncodingMode
    {
        Undefined,
        ExplicitVR,
        ImplicitVR
    }

    /// <summary>
    /// Zoom1_1 is 0 and so the default setting.
    /// </summary>
    public enum ViewSettings
    {
        Zoom1_1,
        ZoomToFit
    }

    /// <summary>
    /// Because of params, callers may pass separate doubles or one array. With no arguments x is an
    /// empty array rather than null, while an explicit null argument arrives as null.
    /// </summary>
    public delegate double delCompiledFunction(params double[] x);

    /// <summary>
    /// A method fits one of these delegate types only if its parameter types match in order and its
    /// return type fits. Parameter names do not matter.
    /// </summary>
    public delegate CBitmap[] fdToArray1DCBmp();
    public delegate CBitmap[] fdToArray1DCBmp_CBmp(CBitmap cbmp);
    public delegate CBitmap[] fdToArray1DCBmp_FclfCBmp(FormaCLF fclf, CBitmap cbmp);

    public delegate double[] fdToArray1DR_Array1DR(double[] vtr);
    /// <summary>
    /// The four CFantomaBIN-producing delegates differ only in which inputs they take.
    /// </summary>
    public delegate CFantomaBIN fdToBin_CFormEnumFclfStr(CForm forma, EnumIdOssoTrabecular enumIdOssoTrabecular, FormaCLF fclf, string str);
    public delegate CFantomaBIN fdToBin_CFormFclfStr(CForm forma, FormaCLF fclf, string str);
    /// <summary>
    /// The EnumTipoReamostragem argument selects the resampling mode applied with the given
    /// FormaCLF.
    /// </summary>
    public delegate CFantomaBIN fdToBin_EnumFclf(EnumTipoReamostragem enumvalor, FormaCLF fclf);
    public delegate CFantomaBIN fdToBin_Fclf(FormaCLF fclf);
    public delegate CFantomaBIN fdToBin_Int(int flag);

    public delegate bool fdToBool_3Int(int x1, int x2, int x3);
    /// <summary>
    /// These delegates take the same Planilha, CFantomaSGI and two strings in that order, with an
    /// optional leading bool and/or int, so each variant needs a method with exactly its own
    /// prefix.
    /// </summary>
    public delegate bool fdToBool_BoolIntPlhSgi2Str(bool boolvalor, int flag, Planilha plh, CFantomaSGI fan, string str1, string str2);
    public delegate bool fdToBool_BoolPlhSgi2Str(bool boolvalor, Planilha plh, CFantomaSGI fan, string str1, string str2);
    public delegate bool fdToBool_IntPlhSgi2Str(int flag, Planilha plh, CFantomaSGI fan, string str1, string str2);
    public delegate bool fdToBool_PlhSgi2Str(Planilha plh, CFantomaSGI fan, string str1, string str2);
    public delegate bool fdToBool_PlhSgiStr(Planilha plh, CFantomaSGI fan, string str);

    public delegate byte fdToByte_Array1DByte(byte[] vtb);
    /// <summary>
    /// Takes a double array together with a VolumeOfInterest and a CFantomaSGI and reduces them to
    /// a single byte.
    /// </summary>
    public delegate byte fdToByte_Array1DRVolSgi(double[] vtr, VolumeOfInterest volume, CFantomaSGI fan);
    public delegate byte fdToByte_Array3DByte(byte[,,] bufb);

    public delegate CBitmap fdToCBmp();
    public delegate CBitmap fdToCBmp_2CBmp(CBitmap bmp1, CBitmap bmp2);
    public delegate CBitmap fdToCBmp_3CBmp(CBitmap bmp1, CBitmap bmp2, CBitmap bmp3);
    public delegate CBitmap fdToCBmp_Array1DStr(string[] strsNomesArquivosBMP);
    public delegate CBitmap fdToCBmp_Bool3CBmp(bool boolvalor, CBitmap bmp1, CBitmap bmp2, CBitmap bmp3);
    public delegate CBitmap fdToCBmp_BoolByteStrFclfCrbCBmp(bool boolvalor, FormaCLF fclf, ColecaoRadioButton crb, CBitmap cbmp);
    public delegate CBitmap fdToCBmp_BoolFclfCrb(bool boolvalor, FormaCLF fclf, ColecaoRadioButton crb);
    public delegate CBitmap fdToCBmp_BoolPlh(bool boolvalor, Planilha plh);
    public delegate CBitmap fdToCBmp_CBmp(CBitmap cbmp);
    public delegate CBitmap fdToCBmp_CFormFclf(CForm forma, FormaCLF fclf);
    public delegate CBitmap fdToCBmp_EnumDeteccaoBool(EnumDeteccaoFronteirasImagensColoridas enumvalor, bool boolvalor);
    /// <summary>
    /// Like fdToCBmp_EnumFclfVD with an extra CFantomaSGI last. Both take an EnumProjecaoDeImagem
    /// first.
    /// </summary>
    public delegate CBitmap fdToCBmp_EnumFclfVD(EnumProjecaoDeImagem enumvalor, FormaCLF fclf, VetorDados vetor);
    public delegate CBitmap fdToCBmp_EnumFclfVDSgi(EnumProjecaoDeImagem enumvalor, FormaCLF fclf, VetorDados vetor, CFantomaSGI fan);
    public delegate CBitmap fdToCBmp_EnumReamostragemFclf(EnumTipoReamostragem enumvalor, FormaCLF fclf);
    /// <summary>
    /// Pairs the EnumImplementacaoDICOM choice with a string to produce a CBitmap.
    /// </summary>
    public delegate CBitmap fdToCBmp_EnumStr(EnumImplementacaoDICOM enumvalor, string str);
    public delegate CBitmap fdToCBmp_EnumVisualFclf(EnumVisualBMP enumvalor, FormaCLF fclf);
    public delegate CBitmap fdToCBmp_Fclf(FormaCLF fclf);
    public delegate CBitmap fdToCBmp_Fclf2CBmp(FormaCLF fclf, CBitmap bmp1, CBitmap bmp2);
    public delegate CBitmap fdToCBmp_FclfCBmp(FormaCLF fclf, CBitmap cbmp);
    public delegate CBitmap fdToCBmp_FclfCrb(FormaCLF fclf, ColecaoRadioButton crb);
    public delegate CBitmap fdToCBmp_FclfCrbStr(FormaCLF fclf, ColecaoRadioButton crb, string str);
    public delegate CBitmap fdToCBmp_FclfPlh(FormaCLF fclf, Planilha plh);
    public delegate CBitmap fdToCBmp_FclfPlhCBmp(FormaCLF fclf, Planilha plh, CBitmap cbmp);
    public delegate CBitmap fdToCBmp_FclfSgi(FormaCLF fclf, CFantomaSGI fan);
    public delegate CBitmap fdToCBmp_FclfStr(FormaCLF fclf, string str);
    public delegate CBitmap fdToCBmp_Plh(Planilha plh);
    public delegate CBitmap fdToCBmp_PlhCBmp(Planilha plh, CBitmap cbmp);
    /// <summary>
    /// System.Windows.Point has double coordinates, while the System.Drawing.Point used by the
    /// float delegates below has integer ones. The full names pick which one each delegate takes.
    /// </summary>
    public delegate CBitmap fdToCBmp_PtCBmp(System.Windows.Point ptr2d, CBitmap cbmp);
    public delegate CBitmap fdToCBmp_R(double valor);
    public delegate CBitmap fdToCBmp_Str(string str);

    public delegate CListString fdToCListStr_Str(string str);

    public delegate CRGB fdToCRGB_FclfCrb(FormaCLF fclf, ColecaoRadioButton crb);
    public delegate CRGB fdToCRGB_FclfCrbBmp(FormaCLF fclf, ColecaoRadioButton crb, CBitmap cbmp);
    /// <summary>
    /// The string, a double and a CBitmap are reduced to a CRGB value.
    /// </summary>
    public delegate CRGB fdToCRGB_StrRBmp(string strLegendaRadioButton, double valorLimiar, CBitmap cbmp);

    public delegate float fdToFloat_2Pti2d(System.Drawing.Point pti2d1, System.Drawing.Point pti2d2);
    public delegate float fdToFloat_2R(float x, float y);
    public delegate float fdToFloat_3R(float x, float y, float z);
    public delegate float fdToFloat_4R(float x, float y, float z, float w);
    public delegate float fdToFloat_5R(float x1, float x2, float x3, float x4, float x5);
    public delegate float fdToFloat_Int2R(int x, float y, float z);
    public delegate float fdToFloat_Int3R(int x, float y, float z, float w);
    public delegate float fdToFloat_Int4R(int x1, float x2, float x3, float x4, float x5);
    public delegate float fdToFloat_Int5R(int x1, float x2, float x3, float x4, float x5, float x6);
    public delegate float fdToFloat_Pti2dInt2R(System.Drawing.Point pti2d, int x1, float x2, float x3);
    public delegate float fdToFloat_Pti2dRInt(System.Drawing.Point pti2d, float valor1, int valor2);

    public delegate int fdToInt_EnumFclfArray1DStr(EnumVisualBMP enumVisual, FormaCLF fclf, string[] strs);
    public delegate int fdToInt_FclfArray1DStr(FormaCLF fclf, string[] strs);
    /// <summary>
    /// The out parameter means an implementing method must assign valor on every return path, so
    /// the caller always gets both the int result and the byte.
    /// </summary>
    public delegate int fdToInt_PlhOutByte(Planilha plh, out byte valor);
    public delegate int fdToInt_PlhSgi2Str(Planilha plh, CFantomaSGI fan, string str1, string str2);
    /// <summary>
    /// The System.Random instance is passed in, so one generator and its sequence can be shared
    /// across calls.
    /// </summary>
    public delegate int fdToInt_Random2Int(System.Random rnd, int x1, int x2);

    /// <summary>
    /// Point3D is a structure with double coordinates. This delegate takes only two of them, named
    /// x and z.
    /// </summary>
    public delegate System.Windows.Media.Media3D.Point3D fdToPtr3D_2R(double x, double z);
    /// <summary>
    /// The Point3D argument is passed by value, so changes made to it inside the method do not
    /// reach the caller. Only the returned point carries a result.
    /// </summary>
    public delegate System.Windows.Media.Media3D.Point3D fdToPtr3D_2RPtr3D(double x, double z, System.Windows.Media.Media3D.Point3D ptr3d);
    public delegate System.Windows.Media.Media3D.Point3D fdToPtr3D_4R(double x, double y, double z, double w);
    public delegate System.Windows.Media.Media3D.Point3D fdToPtr3D_5R(double x1, double x2, double x3, double x4, double x5);
    public delegate System.Windows.Media.Media3D.Point3D fdToPtr3D_6R(double x1, double x2, double x3, double x4, double x5, double x6);
    public delegate System.Windows.Media.Media3D.Point3D fdToPtr3D_7R(double x1, double x2, double x3, double x4, double x5, double x6, double x7);
}
