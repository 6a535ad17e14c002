namespace QualaLor
{
    public class DataSeriesBar
    {
    }
}
