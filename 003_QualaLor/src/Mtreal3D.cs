namespace QualaLor
{
    public class Mtreal3D
    {
    }
}
