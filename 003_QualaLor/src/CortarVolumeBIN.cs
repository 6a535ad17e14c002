namespace QualaLor
{
    public class CortarVolumeBIN
    {
    }
}
