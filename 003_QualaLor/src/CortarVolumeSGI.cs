namespace QualaLor
{
    public class CortarVolumeSGI
    {
    }
}
