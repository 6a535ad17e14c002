namespace QualaLor
{
    public static class CFantomaVoiSGI
    {
    }
}
