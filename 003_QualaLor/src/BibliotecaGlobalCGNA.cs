namespace QualaLor
{
    public static class BibliotecaGlobalCGNA
    {
    }
}
