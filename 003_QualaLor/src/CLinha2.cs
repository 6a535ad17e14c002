namespace QualaLor
{
    public class CLinha2
    {
    }
}
