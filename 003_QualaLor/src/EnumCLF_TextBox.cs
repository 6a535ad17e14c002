namespace QualaLor
{
    public enum EnumCLF_TextBox
    {
    }
}
