namespace QualaLor
{
    public class OperacoesLogicas
    {
    }
}
