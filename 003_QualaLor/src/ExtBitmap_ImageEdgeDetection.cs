namespace QualaLor
{
    public static class ExtBitmap_ImageEdgeDetection
    {
    }
}
