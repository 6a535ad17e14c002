namespace QualaLor
{
    public class CLinha3
    {
    }
}
