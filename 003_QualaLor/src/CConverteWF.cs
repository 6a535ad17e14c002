namespace QualaLor
{
    public static class CConverteWF
    {
    }
}
