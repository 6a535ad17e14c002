namespace QualaLor
{
    public static class Matrix_DE
    {
    }
}
