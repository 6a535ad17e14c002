namespace QualaLor
{
    public class CLinha6
    {
    }
}
