namespace QualaLor
{
    public class Legend
    {
    }
}
