namespace QualaLor
{
    /// <summary>
    /// Itens do menu de contexto das janelas WPF (CControlesWPF.AdicionaMenuDeContextoWPF_Pt), na
    /// ordem em que entram no menu. A Tag de cada item guarda o valor, que
    /// CControlesWPF.MensageiroMenuItemWPF devolve como número: 0 salva a imagem do controle, 1 a
    /// da janela, 2 imprime, 3 fecha a janela e 4 fecha o programa. Manter esses números.
    /// </summary>
    public enum EnumMenuItemTAG_WPF_Pt
    {
        [System.ComponentModel.Description("Salvar Imagem Como...")]
        SalvarImagem = 0,
        [System.ComponentModel.Description("Salvar Imagem da Janela Como...")]
        SalvarImagemJanela = 1,
        [System.ComponentModel.Description("Imprimir...")]
        Imprimir = 2,
        [System.ComponentModel.Description("Fechar a Janela")]
        FecharJanela = 3,
        [System.ComponentModel.Description("Fechar o Programa")]
        FecharPrograma = 4
    }
}
