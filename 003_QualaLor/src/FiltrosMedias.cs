namespace QualaLor
{
    public class FiltrosMedias
    {
    }
}
