namespace QualaLor
{
    public class LinearSystem
    {
    }
}
