namespace QualaLor
{
    public class CFantomaSID
    {
    }
}
