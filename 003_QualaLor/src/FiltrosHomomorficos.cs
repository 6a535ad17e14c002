namespace QualaLor
{
    public class FiltrosHomomorficos
    {
    }
}
