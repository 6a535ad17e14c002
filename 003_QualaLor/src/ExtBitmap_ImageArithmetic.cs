namespace QualaLor
{
    public static class ExtBitmap_ImageArithmetic
    {
    }
}
