namespace QualaLor
{
    public class CortarArea
    {
    }
}
