namespace QualaLor
{
    public class CLinha4
    {
    }
}
