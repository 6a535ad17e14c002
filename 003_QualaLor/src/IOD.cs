namespace QualaLor
{
    public class IOD
    {
    }
}
