namespace QualaLor
{
    public class AdicoesSGIXYZ
    {
    }
}
