namespace QualaLor
{
    public class DataCollectionStem
    {
    }
}
