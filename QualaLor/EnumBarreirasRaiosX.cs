namespace QualaLor
{
    /// <summary>
    /// Materiais das barreiras de blindagem para raios X. Concreto é o único com tabela de
    /// espessuras em CBlindagemRaiosX; o nome Concreto aparece nos títulos das janelas, que o
    /// trocam pelo nome do material escolhido.
    /// </summary>
    public enum EnumBarreirasRaiosX
    {
        Concreto,
        Barita
    }
}
