namespace QualaLor
{
    public class DataCollectionStairstep
    {
    }
}
