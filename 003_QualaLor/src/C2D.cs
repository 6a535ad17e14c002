namespace QualaLor
{
    public enum C2D
    {
    }
}
