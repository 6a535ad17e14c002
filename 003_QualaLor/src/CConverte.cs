namespace QualaLor
{
    public static class CConverte
    {
    }
}
