namespace QualaLor
{
    public class CLinha9
    {
    }
}
