namespace QualaLor
{
    public class CChartWF
    {
    }
}
