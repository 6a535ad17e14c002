namespace QualaLor
{
    public class FiltrosRuidosPeriodicos
    {
    }
}
