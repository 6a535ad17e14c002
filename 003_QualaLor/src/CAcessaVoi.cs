namespace QualaLor
{
    public static class CAcessaVoi
    {
    }
}
