namespace QualaLor
{
    public class CPoint3DCollection
    {
    }
}
