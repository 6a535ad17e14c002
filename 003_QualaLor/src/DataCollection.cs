namespace QualaLor
{
    public class DataCollection
    {
    }
}
