namespace QualaLor
{
    public class ImportadorDeFantomaMESH
    {
    }
}
