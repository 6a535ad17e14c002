namespace QualaLor
{
    public static class CMatrizes
    {
    }
}
