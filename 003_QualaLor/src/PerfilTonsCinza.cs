namespace QualaLor
{
    public class PerfilTonsCinza
    {
    }
}
