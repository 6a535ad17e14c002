namespace QualaLor
{
    public class CPointCollection
    {
    }
}
