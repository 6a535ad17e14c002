namespace QualaLor
{
    public class Planilha
    {
    }
}
