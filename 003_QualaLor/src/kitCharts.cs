namespace QualaLor
{
    public class kitCharts
    {
    }
}
