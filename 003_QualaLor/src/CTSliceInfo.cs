namespace QualaLor
{
    public class CTSliceInfo
    {
    }
}
