namespace QualaLor
{
    /// <summary>
    /// How the mean filters of CBitmap treat the border pixels: MascaraVariavel shrinks the mask
    /// at the border so every pixel is filtered; SaidaMenor and SaidaMaior leave the border pixels
    /// out of the filtering.
    /// </summary>
    public enum EnumAlgoritmoContorno
    {
        MascaraVariavel,
        SaidaMenor,
        SaidaMaior
    }
}
