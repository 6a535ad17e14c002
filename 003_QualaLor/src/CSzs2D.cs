namespace QualaLor
{
    public class CSzs2D
    {
    }
}
