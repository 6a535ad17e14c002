namespace QualaLor
{
    public static class CGNA
    {
    }
}
