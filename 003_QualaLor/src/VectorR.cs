namespace QualaLor
{
    public class VectorR
    {
    }
}
