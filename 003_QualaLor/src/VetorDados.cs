namespace QualaLor
{
    public class VetorDados
    {
    }
}
