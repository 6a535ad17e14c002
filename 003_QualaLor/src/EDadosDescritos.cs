namespace QualaLor
{
    public static class EDadosDescritos
    {
    }
}
