namespace QualaLor
{
    public enum EnumDeteccaoFronteirasImagensColoridas
    {
    }
}
