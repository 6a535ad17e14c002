namespace MonteCarlo
{
    /// <summary>
    /// Tags dos itens do menu de contexto dos gráficos: 0 salva a imagem, 1 fecha a janela.
    /// </summary>
    public enum EnumTipoClickMenuChart
    {
        SalvarComoImagem,
        FecharJanela
    }
}
