namespace DIP
{
    /// <summary>
    /// Tags of the Estudos menu items (Form1.Designer.cs), one member per branch of MenuItemEstudos_Click.
    /// The values keep the bands that handler tests: below 10, 10 to 99, 100 to 109, 110 to 189,
    /// 190 (tested by equality) and 191 to 249. A pair of items that differ only by the final grey-level
    /// transformation has the _F member for the item "Usando a Transformação Log".
    /// </summary>
    public enum EMenu1
    {
        // Medicina
        _FantomaSGI_OrgaosASeremDoseados = 0,
        _PilhaSGI_Adiciona3Sementes = 2,
        _PilhaSGIFDPU_FonteBraqli_Addf = 3,
        _SGIsFDPU_FonteBraqliBlocos_CentrosVizinhancas_MC_VOISeparado = 4,
        _SGIsFDPU_FonteBraqliBlocos_CentrosVizinhancas_MC_VOIMax = 5,
        _TxtsTrocaNomes = 6,
        // Imagens Sintéticas: fantomas sintéticos de resultados de MCEs
        _PilhaSGIFDPU_FantomasSinteticos_MC_EnergiaDepositada = 10,
        _PilhaSGIFDPU_FantomasSinteticos_MC_DoseAbsorvida = 11,
        _PilhaSGIFDPU_FantomasSinteticos_MC_DoseEquivalente = 12,
        _PilhaSGIFDPU_FantomasSinteticos_MC_DosesEquivalentesMedias = 13,
        _PilhaSGIFDPU_FantomasSinteticos_MC_Todos = 14,
        _PilhaSGIFDPU_FantomasSinteticos_MC_EnergiaDepositada_F = 15,
        _PilhaSGIFDPU_FantomasSinteticos_MC_DoseAbsorvida_F = 16,
        _PilhaSGIFDPU_FantomasSinteticos_MC_DoseEquivalente_F = 17,
        _PilhaSGIFDPU_FantomasSinteticos_MC_DosesEquivalentesMedias_F = 18,
        _PilhaSGIFDPU_FantomasSinteticos_MC_Todos_F = 19,
        _PilhaSGIFDPU_FantomasSinteticos_MC_TrajetoriasAleatorias = 20,
        _PilhaSGIFDPU_FantomasSinteticos_MC_TrajetoriasAleatorias_F = 21,
        _PilhaSGI_FDPU_Isodoses_MC_Absoluto = 22,
        _PilhaSGI_FDPU_Isodoses_MC_Absoluto_F = 23,
        // Imagens Sintéticas: fractais e pilhas cúbicas
        _BMP_FractaisMatematicos_Sierpinski = 50,
        _SGI_FractaisMatematicos_EsponjaMenger = 51,
        _SGIsAleatorios_FDPU_MC_OssoTrabeculares = 60,
        _SGIFDPU_OssoTrabeculares_FormaParalelepipedoRepetida = 61,
        _SGIFDPU_OssoTrabeculares_FormaParalelepipedoRepetida_Versioni = 62,
        _SGIFDPU_OssoTrabeculares_FromaNumerosPrimos = 63,
        _PilhaSGI_ParalelepipedosFormatados_DadosDigitados = 64,
        _PilhaSGI_ParalelepipedosFormatados_DadosColados = 65,
        _PilhaSGI_Cilindros_FormaEixoParaleloAoZ = 66,
        // Prototipagem
        _SGIs_Org_ExtrairUnicoOrgao = 100,
        _SGIs_Org_AdicionaTumor = 101,
        // Construção de Fantomas
        _OBJ_Conversores_OBJ_TXT = 110,
        _meta_TXT_SGIs_Volumes_Org_ContornoInterno_Completo = 111,
        _meta_TXT_SGIs_Volumes_Org_ContornoInterno_SGIsSeparados = 112,
        _meta_TXT_SGIs_Volumes_Org_ContornoInterno_EtapasPilhas = 113,
        _meta_TXT_SGIs_Org_ContornoInterno = 114,
        _SGIs_OrgAleatorios_FantomaSintetico_SimetriaSagital = 125,
        _SGIs_OrgAleatorios_FantomaSintetico_JuncaoDe2PilhasSGIPorOrgao = 126,
        _SGIs_OrgAleatorios_FantomaSintetico_JuncaoDeNPilhasSGIPorOrgao = 127,
        _SGI_BMP_Reamostragem_ReplicacaoImagemBMP = 128,
        _SGI_BMP_Reamostragem_InterpolacaoLinearXY = 129,
        _SGIs_Fantomas_Org_IdInternoVelho_IdContornoNovo = 150,
        _SGIs_Fantomas_Org_Contorno3DFechadoIdNovo = 151,
        _SGIs_Fantomas_Org_ContornoIdNovo = 152,
        _SGIs_Fantomas_Org_ContornoIdNovo_DeIdVelho_IDsVelhos = 153,
        _SGIs_Fantomas_Org_IdInterno_MC = 175,
        _SGIs_Fantomas_Org_IdInterno_Mediana_MC = 176,
        _SGIs_Fantomas_Org_IdInterno_Esferas_MC = 177,
        _SGIs_Fantomas_Org_IdInterno_IdViz_Primeiro = 178,
        _SGIs_Fantomas_Org_IdContorno_IdInterno = 179,
        // Tabelas de Resultados de MCEs
        _Dat_PlhTab_DI_Doses_MC_Orgaos = 190,
        // Micro-Dosimetria Óssea
        _MicroCT_MaisProximo_PilhaOssoTrabecularBinaria_MC = 200,
        _PilhaSGI_ApagaFatiasNulas = 201,
        _PilhaSGI_Filtragem_Recortes_TransformacoesInterpolacoes = 202,
        _PilhaSGI_CortaBlocoOssoTrabecular_MC = 203,
        _SGIs_FDPU_MC_CortaVolume_FormaCubica = 204,
        _BMP_Caipira_BinarizacaoDeBMPsMonocromaticas_Id0 = 205,
        _SGIs_BIN_FDPU_MC_BMP_EliminaIsolados = 206
    }
}
