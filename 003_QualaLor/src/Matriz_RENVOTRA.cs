namespace QualaLor
{
    public static class Matriz_RENVOTRA
    {
    }
}
