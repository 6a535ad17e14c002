namespace QualaLor
{
    public class TransformacoesRGB
    {
    }
}
