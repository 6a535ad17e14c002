namespace QualaLor
{
    public enum EnumFacesParalelepipedo
    {
    }
}
