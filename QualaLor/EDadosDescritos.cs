namespace QualaLor
{
    /// <summary>
    /// Linhas da planilha da secção oblíqua (ver Seccao e Seccao_Plh): 0 é o início da área útil
    /// (x0, y0, z0), 1 as suas dimensões (Δx, Δy, Δz), 2 a normal ao plano e 3 um ponto do plano.
    /// Os valores são índices dessa lista e devem ficar nessa ordem.
    /// </summary>
    public enum EDadosDescritos
    {
        IniUAxyz = 0,
        SziColunaLinhaFatia = 1,
        Normal = 2,
        PtiEquacaoPlano = 3
    }
}
