namespace QualaLor
{
    public class DataSeries
    {
    }
}
