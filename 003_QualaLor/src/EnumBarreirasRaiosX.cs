namespace QualaLor
{
    public enum EnumBarreirasRaiosX
    {
    }
}
