namespace QualaLor
{
    public class CortarVolumeRGB
    {
    }
}
