namespace QualaLor
{
    public class PerfilTonsCinzaRGB
    {
    }
}
