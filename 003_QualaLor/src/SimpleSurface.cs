namespace QualaLor
{
    public class SimpleSurface
    {
    }
}
