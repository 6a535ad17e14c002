namespace QualaLor
{
    public class NGraficosFDA
    {
    }
}
