namespace QualaLor
{
    public class ChartStyleGridlines
    {
    }
}
