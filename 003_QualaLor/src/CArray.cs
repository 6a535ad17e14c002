namespace QualaLor
{
    public static class CArray
    {
    }
}
