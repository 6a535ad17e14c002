namespace QualaLor
{
    public enum EnumAlgoritmoContorno
    {
    }
}
