namespace QualaLor
{
    public class CortarVolumeCSGI
    {
    }
}
