namespace QualaLor
{
    public static class Utility
    {
    }
}
