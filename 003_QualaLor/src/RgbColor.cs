namespace QualaLor
{
    public class RgbColor
    {
    }
}
