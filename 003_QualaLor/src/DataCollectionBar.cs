namespace QualaLor
{
    public class DataCollectionBar
    {
    }
}
