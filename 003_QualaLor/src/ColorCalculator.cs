namespace QualaLor
{
    public static class ColorCalculator
    {
    }
}
