namespace QualaLor
{
    public class FiltrosEspectrais
    {
    }
}
