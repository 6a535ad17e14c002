namespace QualaLor
{
    public class CLinha10
    {
    }
}
