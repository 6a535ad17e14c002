namespace QualaLor
{
    public class kitGraficos
    {
    }
}
