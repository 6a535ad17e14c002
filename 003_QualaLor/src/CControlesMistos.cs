namespace QualaLor
{
    public static class CControlesMistos
    {
    }
}
