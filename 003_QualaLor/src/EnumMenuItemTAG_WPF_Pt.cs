namespace QualaLor
{
    public enum EnumMenuItemTAG_WPF_Pt
    {
    }
}
