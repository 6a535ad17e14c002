namespace QualaLor
{
    public static class CConverteMistas
    {
    }
}
