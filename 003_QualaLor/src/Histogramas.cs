namespace QualaLor
{
    public class Histogramas
    {
    }
}
