namespace QualaLor
{
    /// <summary>
    /// Operações voxel a voxel entre duas pilhas (CIO.Cria_E_SalvaSGI): Soma e Subtracao pelos
    /// operadores de CFantoma, SomaSaturacao pela adição saturada e Multiplicacao.
    /// </summary>
    public enum EnumTipoOperacaoMatematica
    {
        Soma,
        SomaSaturacao,
        Subtracao,
        Multiplicacao
    }
}
