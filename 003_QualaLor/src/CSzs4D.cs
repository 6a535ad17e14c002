namespace QualaLor
{
    public class CSzs4D
    {
    }
}
