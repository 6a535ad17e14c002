namespace QualaLor
{
    public enum EnumTipoOperacaoMatematica
    {
    }
}
