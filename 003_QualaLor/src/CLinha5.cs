namespace QualaLor
{
    public class CLinha5
    {
    }
}
