namespace QualaLor
{
    public class CLinha8
    {
    }
}
